/*
 * Menu-scene controls. Button hooks switch between the start, install and level panels and quit
 * the application. NextLevel unlocks one more level. Awake resets timeScale so a menu reached from
 * a paused game runs normally.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject LevelPanel;
    public GameObject startPanel;
    public GameObject installPanel;

    void Awake()
    {
        Time.timeScale = 1;
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void CloseInstallPanel()
    {
        installPanel.SetActive(false);
        LevelPanel.SetActive(false);
        startPanel.SetActive(true);
    }

    public void OpenInstallPanel()
    {
        installPanel.SetActive(true);
        LevelPanel.SetActive(false);
        startPanel.SetActive(false);
    }

    public void CloseLevelPanel()
    {
        LevelPanel.SetActive(false);
        startPanel.SetActive(true);
    }

    public void OpenLevelPanel()
    {
        LevelPanel.SetActive(true);
        startPanel.SetActive(false);

    }

    public void NextLevel()
    {
        int level = PlayerPrefs.GetInt("level", 1);
        // Only values up to 16 are raised, so the highest stored value is 17. Setting IsNextLevel
        // makes LevelManager rebuild its buttons on its next Update.
        if (level<=16)
        {
            PlayerPrefs.SetInt("level", level + 1);
            LevelManager.IsNextLevel = true;
        }
    }
}
