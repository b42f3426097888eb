/*
 * Fires on a countdown. waitTime ticks down by frame time, and at zero or below the cannon
 * triggers "isFire", spawns bulletToFire at firePoint and resets the countdown to PreparingTime.
 */
using UnityEngine;

    public class Cannon : MonoBehaviour
    {
        public float waitTime; //开炮等待时间
        public float PreparingTime; //开炮后的预备时间
        private Animator anim;
        public GameObject bulletToFire;
        public Transform firePoint;
        
        void Start()
        {
           anim = GetComponent<Animator>();

        }

        void Update()
        {
            // The first shot uses the inspector waitTime, and later shots are spaced by
            // PreparingTime. For example, 2 then 1.5 fires at about 2, 3.5 and 5 seconds.
            if (waitTime <= 0)
            {
                anim.SetTrigger("isFire");
                Instantiate(bulletToFire, firePoint.position, firePoint.rotation);
                 waitTime = PreparingTime;

            }
            else
            {
                waitTime -= Time.deltaTime;
            }
            
        }
        
    }
