/*
 * Builds the level-select grid from the saved unlock count. Each child is treated as a LevelItem,
 * numbered from 1, and is unlocked when its number is at most "level". This runs at start and
 * again whenever another script sets the static IsNextLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static bool IsNextLevel =false;
    private void Start()
    {
        LoadLevel();
    }

    void Update()
    {
        if (IsNextLevel)
        {
            LoadLevel();
            IsNextLevel = false;
        }
    }


    void LoadLevel()
    {
        int openlevel = PlayerPrefs.GetInt("level", 1); //在这里的方法可以read存储的关卡数据并显示在栏上
        for (var i = 0; i < transform.childCount; i++)
        {
            // For example, with "level" at 3, children 1 to 3 are clickable and the rest are
            // locked. Every child needs a LevelItem component.
            if (i + 1 > openlevel)
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i + 1, true);
            }
            else
            {
                transform.GetChild(i).GetComponent<LevelItem>().Init(i + 1, false);
            }
        }

    }
}
