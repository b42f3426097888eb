/*
 * Drives the alpha of a full-screen black Image for scene changes. Start fades from opaque to
 * clear. FadeTo and ReStartFadeTo fade to opaque and, one second later, load the next build index
 * or reload the current one. Alpha moves by Time.deltaTime each frame, so a full fade takes about
 * one second of scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

    public class SceneFader : MonoBehaviour
    {
        public Image blackImage; //黑图，目的是给场景变换提供一个遮罩过渡
        [SerializeField] //显示私有变量
        private float alpha; //场景的透明度，场景间切换需要从1到0并且每帧递减
        void Start()
        {
            Time.timeScale = 1; //确保场景启动时时间顺畅
            StartCoroutine(FadeIn());
        }

        public void FadeTo() //转场景淡出效果
        {
            StartCoroutine(FadeOut());
            // The one-second delay matches the fade length, so loading happens about when the
            // screen turns black. Invoke runs on scaled time and needs timeScale above zero.
            Invoke("LoadNextScene",1f);//执行Load
        }

        public void ReStartFadeTo() //死亡重生 淡出效果
        {
            // Resetting timeScale lets the fade and the delayed reload run even if the game was
            // paused.
            Time.timeScale = 1; //保证重置后时间顺畅
            StartCoroutine(FadeOut());
            Invoke("LoadThisScene",1f);
        }

        private IEnumerator FadeIn()
        {
            alpha = 1; //开始透明度为1，完全不透明
            while (alpha > 0) //过渡到0，完全透明
            {
                alpha -= Time.deltaTime; //每帧改变代表淡入
                blackImage.color = new Color(0, 0, 0, alpha); //颜色过渡
                // A zero-second wait resumes the loop on a later frame instead of finishing the
                // fade within one frame.
                yield return new WaitForSeconds(0); //返回需要的协程时间
            }
        }
        
        private IEnumerator FadeOut()
        {
            alpha = 0; //开始透明度为0，完全透明
            while (alpha < 1) //过渡到1，完全不透明
            {
                alpha += Time.deltaTime; //每帧改变代表淡出
                blackImage.color = new Color(0, 0, 0, alpha); //颜色过渡
                yield return new WaitForSeconds(0); //返回需要的协程时间
            }
        }

        private void LoadNextScene()
        {
            // Loads by build order, so levels must sit consecutively in the build settings.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        private void LoadThisScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }
