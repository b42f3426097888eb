/*
 * A level-select button. LevelManager calls Init with a 1-based id and a lock flag, which stores
 * the id and sets whether the button can be clicked. A click loads the scene whose build index
 * equals the id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

    public class LevelItem : MonoBehaviour
    {
        private int LevelId;
        private Button btn;

        private void Awake()
        {
            // Getting the Button in Awake means btn is set before LevelManager's Start calls Init.
            btn = GetComponent<Button>();
            btn.onClick.AddListener(OnClick);
        }

        void Update()
        {
        }

        public void Init(int id, bool isLock)
        {
            LevelId = id;
            if (isLock)
            {
                btn.interactable = false;
            }
            else
            {
                btn.interactable = true;
            }
        }

        private void OnClick()
        {
            SceneManager.LoadScene(LevelId);
        }
        
    }
