/*
 * A per-scene singleton for level flow. Awake keeps the first instance, labels the level with the
 * scene's build index and resets timeScale. The public methods are hooks for pause, continue, back
 * to menu, quit, game over and next level. Scene changes for game over and next level go through a
 * SceneFader found in the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Scene = UnityEngine.SceneManagement.Scene;


    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public GameObject pausePanel;
        public Text levelNumber;
        private void Awake()
        {
            // A duplicate manager destroys its own GameObject, so the static keeps pointing at the
            // first one.
            if (instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                instance = this;
                levelNumber.text = "Level:"+SceneManager.GetActiveScene().buildIndex;
                Time.timeScale = 1;
            }

        }

        public void NextLevel()
        {
            int levelUnlocked = PlayerPrefs.GetInt("level",1); //减少一次读取数据
            // Stores the next scene's index as the unlocked level when it is at least the saved
            // value. For example, finishing scene 3 with "level" at 2 stores 4, while replaying
            // scene 1 with 4 saved leaves it unchanged.
            if ((SceneManager.GetActiveScene().buildIndex + 1)>=levelUnlocked)  //当读取到的现有关卡数比存储的高时保存更高的值
            {
                PlayerPrefs.SetInt("level",(SceneManager.GetActiveScene().buildIndex+1)); //设置读取到的当前最高关卡数+1
            }
            // Needs a SceneFader in the scene; it fades out and loads the next build index a
            // second later.
            FindObjectOfType<SceneFader>().FadeTo();
        }

        public void GameOver()
        {
            pausePanel.SetActive(false);
            FindObjectOfType<SceneFader>().ReStartFadeTo();
        }

        public void Quit()
        {
            Application.Quit();
        }

        public void Back()
        {
            Time.timeScale = 1;
            pausePanel.SetActive(false);
            SceneManager.LoadScene("StartScene");
        }

        public void Pause()
        {
           // A timeScale of 0 freezes physics and time-scaled updates until Continue or Back sets
           // it back to 1.
           Time.timeScale = 0;
            pausePanel.SetActive(true);
        }

        public void Continue()
        {
            pausePanel.SetActive(false);
            Time.timeScale = 1;

        }
    }
