/*
 * Drives a projectile leftward at a fixed horizontal speed each physics step and destroys it on
 * its first collision with anything.
 */
using UnityEngine;

    public class CannonBall : MonoBehaviour
    {
        public Rigidbody2D rb;
        public float speed = 10;
        void Start()
        {
            rb = GetComponent<Rigidbody2D>(); //获取刚体
        }

        private void FixedUpdate()
        {
            // Only x is overwritten, so gravity still acts on the vertical velocity.
            rb.velocity = new Vector2(-speed, rb.velocity.y);
            transform.localScale = new Vector2(1, 1); //发射的时候要向右发射，否则会向左
        }

        private void OnCollisionEnter2D(Collision2D other) //碰到物体后销毁
        {
            Destroy(gameObject);
        }
    }
