/*
 * When this object leaves the camera view, shows an up or down indicator sprite based on its
 * vertical velocity and tells UiImage which screen edge to use. Coming back into view shows the
 * third sprite.
 */
using UnityEngine;
using UnityEngine.UI;

    public class CameraBoundary : MonoBehaviour
    {
        public Image image;
        public Sprite[] sprites;
        private Rigidbody2D rb;
        void Start()
        {
            rb = GetComponent<Rigidbody2D>();
        }

        public  void OnBecameInvisible()
        {
            // A vertical speed of exactly zero matches neither branch, so the sprite and UpAndDown
            // keep their old values.
            if (rb.velocity.y > 0)
            {
                image.sprite = sprites[0];
                UiImage.UpAndDown = 1;
            }
            else if (rb.velocity.y < 0)
            {
                image.sprite = sprites[1];
                UiImage.UpAndDown = 0;
            }
        }

        public void OnBecameVisible()
        {
            image.sprite = sprites[2];
        }
        
    }
