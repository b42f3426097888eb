/*
 * Cycles a fire trap between off and on. While off, it counts waitTime down, then turns on the
 * collider and the "isFire" animation. While on, it counts fireTime down, then turns both off. The
 * first phases use the inspector values, and every later cycle is 3 seconds off and 2 seconds on.
 */
using UnityEngine;

    public class FirePlatform : MonoBehaviour
    {
        public float waitTime;
        public float fireTime;
        public CircleCollider2D coll;
        private bool isfire;
        private Animator anim;

        private void Start()
        {
            anim = GetComponent<Animator>();//获取动画组件
            anim.SetBool("isFire",isfire); //设置动画判断条件
            // The collider is only active during the fire phase, so contact while the trap is off
            // does nothing.
            coll.enabled = false; //开始的时候关掉碰撞组件
        }

        void Update()
        {
            if (!isfire) //不是火焰模式
            {
                if (waitTime <= 0) //当等待时间小于0
                {
                    isfire = true; //火焰显示
                    coll.enabled = true; //开启碰撞组件
                    anim.SetBool("isFire",isfire); //设置动画判断条件
                    // The off timer is refilled now, since the on phase never reads it.
                    waitTime = 3;
                }
                else
                {
                    waitTime -= Time.deltaTime; //否则倒计时
                }
            }
            else if (isfire)
            {
                if (fireTime <= 0)
                {
                    isfire = false;
                    coll.enabled = false;
                    anim.SetBool("isFire",isfire);
                    fireTime = 2;
                }
                else
                {
                    fireTime -= Time.deltaTime;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                // Player contact only logs a message; this class applies no damage.
                Debug.Log("dead");
            }
        }
    }
