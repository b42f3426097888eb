/*
 * Scrolls the texture on this object's material at a steady rate by adding speed times frame time
 * to an offset each physics step, and draws the mesh on the FrontGround sorting layer at order 0.
 */
using UnityEngine;

    public class AnimationBack : MonoBehaviour
    {
        private Material material;
        private Vector2 movement;
        public Vector2 speed;
        MeshRenderer meshRenderer;
        void Start()
        {
            material = GetComponent<Renderer>().material;
            meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.sortingLayerName = "FrontGround";
            meshRenderer.sortingOrder = 0;
        }


        private void FixedUpdate()
        {
            movement += speed * Time.deltaTime; //计算上一帧到当前帧的增量

            material.mainTextureOffset = movement; //以增量为偏移量传递到着色器中
        }
    }
