/*
 * When the player enters this trigger, sets this object and every target to the alpha value and
 * turns off each target's BoxCollider2D. It only acts while the first target's collider is still
 * on, so later entries do nothing.
 */
using UnityEngine;

    public class roadBlock : MonoBehaviour //隐藏和现实方格
    {
        public GameObject[] target;
        public GameObject ItSelf;
        public float alpha;
        private void OnTriggerEnter2D(Collider2D other)
        {
            // target needs at least one element, since index 0 is read before the loop.
            if (other.CompareTag("Player") && target[0].GetComponent<BoxCollider2D>().enabled ==true)
            {
                for (int i = 0; i < target.Length; i++)
                {
                    ItSelf.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
                    target[i].GetComponent<SpriteRenderer>().color=new Color(1,1,1,alpha);
                    target[i].GetComponent<BoxCollider2D>().enabled = false;
                    
                }
            }
        }
    }
