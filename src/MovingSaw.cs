/*
 * Moves the object around a closed loop of waypoints. Each physics step it moves toward movePos[i]
 * at speed, and once within 0.1 units it waits out waitTime before going to the next point,
 * wrapping from the last back to index 0. Travel starts toward index 1, so the list needs at least
 * two points.
 */
using System.Collections.Generic;
using UnityEngine;

    public class MovingSaw : MonoBehaviour
    {
        //平台移动点列表
        public List<Transform> movePos = new List<Transform>();
        public float speed;
        public float waitTime;
        int i;

        void Start()
        {
            i = 1;
        }


        private void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime reports the fixed step length.
            transform.position = Vector2.MoveTowards(transform.position, movePos[i].position, speed * Time.deltaTime);
            if (Vector2.Distance(transform.position, movePos[i].position) < 0.1f)
            {
                // The first stop uses the inspector waitTime; each later stop lasts about 0.2
                // seconds.
                if (waitTime < 0)
                {
                    ChangePoint();
                    waitTime = .2f;
                }
                else
                {
                    waitTime -= Time.fixedDeltaTime;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                // Player contact only logs a message; this class deals no damage.
                Debug.Log("dead");
            }
        }

        void ChangePoint()
        {
            if (i < movePos.Count - 1)
            {
                i++;
            }
            else
            {
                i = 0;
            }
        }
    }
