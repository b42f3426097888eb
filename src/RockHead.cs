/*
 * A falling crusher. While the player stays in its trigger, it becomes dynamic with gravity 2.5
 * and drops. Hitting layer 6 sets isGroundHit and plays the bottom-hit animation. FixedUpdate then
 * waits 1.5 seconds and eases it back to its start, kinematic. Hitting the player destroys them
 * and calls GameOver.
 */
using UnityEngine;
using UnityEngine.Serialization;

    public class RockHead : MonoBehaviour
    {
        /// <summary>
        /// SmoothDamp carries this velocity from one call to the next, so it must persist across
        /// steps for the easing to stay smooth.
        /// </summary>
        Vector3 MyVelocity=Vector3.zero;

        private Rigidbody2D rb;
        
        private Animator anim;
        private static readonly int IsBottomHit = Animator.StringToHash("IsBottomHit");
        private float timer;
        private const float WaitingTime = 1.5f;
        private const float MoveBackTime = 0.8f;
        private bool isGroundHit;
        private Vector3 originalPosition;
        
        void Start()
        {
            rb = GetComponent<Rigidbody2D>();
            anim = GetComponent<Animator>();
            // The start point is read once from the Rigidbody2D position, a Vector2, so it is
            // stored with z at 0.
            originalPosition = rb.position;
        }

        void Update()
        {
        }
        

        private void FixedUpdate()
        {
            if (isGroundHit )
            {
                timer += Time.deltaTime;
                // Vector3 == compares within a small tolerance, so the tail of SmoothDamp
                // eventually counts as arrival.
                if (timer >= WaitingTime && transform.position != originalPosition)
                {
                    // Kinematic mode keeps gravity from pulling the crusher down while it is moved
                    // back.
                    rb.isKinematic = true;
                    rb.gravityScale = 1f;
                    transform.position = Vector3.SmoothDamp(transform.position, originalPosition,ref MyVelocity,MoveBackTime); //移动回起始位置
                }
                else if (transform.position == originalPosition)//移动回起始位置后归位相关指标
                {
                    // Clearing the flag and timer readies the crusher for the next drop.
                    isGroundHit = false;
                    timer = 0;
                }
            }
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                rb.isKinematic = false;
                rb.gravityScale = 2.5f;
            }
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                // Removes the player after 0.1 seconds and starts the game-over fade and reload.
                Destroy(other.gameObject, 0.1f);
                GameManager.instance.GameOver();
            }
            // The layer is checked by number; a collider on layer 6 starts the return cycle.
            if (other.gameObject.layer==6)
            {
                isGroundHit = true;
                anim.SetTrigger(IsBottomHit);
            }
        }

       
    }
