/*
 * When a Player-tagged object collides, plays the "Jump" animation and gives its Rigidbody2D an
 * instant upward impulse of jumpForce.
 */
using UnityEngine;

    public class Trampoline : MonoBehaviour
    {
        public float jumpForce;
        private Animator anim;

        void Start()
        {
           anim = GetComponent<Animator>();
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.tag == "Player")
            {
                anim.SetTrigger("Jump");
                // An impulse raises vertical speed at once by jumpForce divided by the body's
                // mass.
                other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,jumpForce),ForceMode2D.Impulse);
            }
        }
    }
