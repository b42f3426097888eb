/*
 * Each frame fills this Image to PowerTime divided by PowerMax and shows the value with two
 * decimals. For example, 2.5 of 5 gives a half bar and "P:2.50".
 */
using UnityEngine;
using UnityEngine.UI;

    public class PowerBar : MonoBehaviour
    {
        private Image powerbar;
        public Text Ptext;
        void Start()
        {
            powerbar = GetComponent<Image>();
           
        }
        void Update()
        {
            
            powerbar.fillAmount = Player.PowerTime / Player.PowerMax; //每帧改变体力条的比率，为体力值除以最大上限
            // While power is negative, the text keeps its last value.
            if (Player.PowerTime >=0)
            {
                Ptext.text = "P:" + Player.PowerTime.ToString("f2");
            }
            

        }
    }
