/*
 * A pickup. When a Player-tagged collider enters its trigger, it starts the "IsPicked" animation,
 * drifts upward at floatSpeed units per second and is destroyed 0.2 seconds later.
 */
using UnityEngine;

    public class Coin : MonoBehaviour
    {
        private Animator anim;
        public float floatSpeed;
        private bool isPicked = false;
        void Start()
        {
            anim = GetComponent<Animator>();
        }

        void Update()
        {
            if (isPicked)
            {
                transform.position += new Vector3(0,floatSpeed* Time.deltaTime, 0);
            }
        }
        
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Player"))
            {
                anim.SetTrigger("IsPicked");
                isPicked = true;
                // The delay leaves time for the pickup animation and the upward drift before the
                // object is removed.
                Destroy(gameObject,0.2f);
            }
        }
    }
