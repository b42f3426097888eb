/*
 * Every 0.1 seconds writes a frames-per-second estimate into a Text, computed as timeScale divided
 * by the last frame's deltaTime. For example, 1 / 0.02 shows "FPS: 50".
 */
using UnityEngine;
using UnityEngine.UI;

    public class FPS : MonoBehaviour
    {
        public Text textObj_fps;

        void Start()
        {
            InvokeRepeating("SetText", 0.1f, 0.1f); //每0.1秒显示一次FPS     
        }

        void SetText()
        {
            if (textObj_fps != null)
            {
                // 显示FPS
                textObj_fps.text = "FPS: " + (Time.timeScale / Time.deltaTime).ToString("f0");
            }
        }

        
    }
