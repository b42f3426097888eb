/*
 * A physics-driven flying character. Each physics step it checks for ground with a box overlap at
 * groundCheck, sets horizontal velocity from the static horizontalMove written by the arrow
 * buttons, applies thrust or extra fall, and updates the animator. Flight spends the static
 * PowerTime pool. Start fills the pool to PowerMax, other scripts read it for the power bar, and
 * pickups add to it.
 */
using UnityEngine;
using UnityEngine.Serialization;

    public class Player : MonoBehaviour
    {
        private Rigidbody2D rb;
        private Animator anim;
        public float speed;
        public float FlyForce;
        public float boundary;
        public static float horizontalMove;
        public Transform groundCheck;
        public LayerMask ground;

        public bool isGround;

        private float fallFactor = 5f;
        private float FlyFactor = 5f;

        public static float PowerTime;
        public Vector2 GroundcollisionSize;

        public static bool IsFly = false;
        [SerializeField]
        public static float PowerMax = 5f;
        
        #region Function

        #region RigidBody Controller
        

        void Start()
        {
            rb = GetComponent<Rigidbody2D>();
            anim = GetComponent<Animator>();
            PowerTime = PowerMax;

        }

        private void FixedUpdate()
        {
            // OverlapBox returns a collider or null, and the implicit bool conversion treats any
            // ground-layer overlap as grounded.
            isGround = Physics2D.OverlapBox(groundCheck.position, GroundcollisionSize, 0,ground);
            GroundMovement();
            BetterFly();
            SwitchAnim();
        }

        

        #endregion
        
        void GroundMovement()
        {
            rb.velocity = new Vector2( horizontalMove * speed, rb.velocity.y);
            if (horizontalMove != 0)
            {
                // The x scale takes the input value, so -1 mirrors the sprite to face left.
                transform.localScale =new Vector3( horizontalMove,1,1);
            }
        }

        void BetterFly()
        {
            
            // Thrust applies while upward speed is under 7 and power remains, from either the
            // Space key or the on-screen up arrow. Because && binds tighter than ||, each side is
            // a complete condition.
            if (rb.velocity.y < 7 && Input.GetKey(KeyCode.Space) && PowerTime > 0||rb.velocity.y < 7 && IsFly && PowerTime > 0) //在空中
            {
                 // Adds gravity magnitude × FlyFactor × 0.02 per step, about 0.98 with gravity
                 // -9.81 and a factor of 5. Each step also spends 0.02 power, so a full pool of 5
                 // lasts 250 steps.
                 rb.velocity += Vector2.up*(-Physics2D.gravity.y) *FlyFactor*0.02f;
                
                    PowerTime -= 0.02f;
            }
            else if (rb.velocity.y > -9 && !Input.GetKey(KeyCode.Space) && !isGround || rb.velocity.y > -9 && !IsFly && !isGround)
            {
                // When thrust did not apply and the player is airborne, adds about 0.49 of
                // downward speed per step until falling speed reaches 9.
                rb.velocity += Vector2.up*Physics2D.gravity.y *fallFactor *0.01f;
            }
        }


        void SwitchAnim()
        {
            // The animator receives horizontal speed, and the Fly bool follows whether the player
            // is off the ground.
            anim.SetFloat("running", Mathf.Abs(rb.velocity.x));

            if (!isGround)
            {
                anim.SetBool("Fly", true);
            }
            else if (isGround)
            {
                anim.SetBool("Fly", false);
            }
            
        }

        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(groundCheck.position,GroundcollisionSize);
        }

        #endregion
        
        
    }
