/*
 * Sits on the player object. While the player is off the ground, it spawns a short-lived echo at
 * echoPoint every startTimeSpawns seconds. Its trigger handler ends the run on a trap, moves to
 * the next level at a door, or adds power and plays a sound on a collectible. Level flow goes
 * through the GameManager singleton, so one must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

    public class EchoTrigger : MonoBehaviour
    {
        private float timeSpawns;
        public float startTimeSpawns;
        public GameObject echo;
        private Player player;
        public Transform echoPoint;
        private int trapsLayer;
        public AudioSource audioSource; //在AudioSource 中 的音效
        public AudioClip[] audioClip; //导入的音效
        
        void Start()
        {
            player = GetComponent<Player>();
            trapsLayer = LayerMask.NameToLayer("Traps");
        }
        
        void Update()
        {
           
            // The countdown only runs in the air, so the time left is kept on landing. The first
            // echo appears at once because timeSpawns starts at zero.
            if (!player.GetComponent<Player>().isGround)
            {
                if (timeSpawns <= 0)
                {
                    GameObject shadow= Instantiate(echo, echoPoint.transform.position, Quaternion.identity);
                    // Each echo lives 0.5 seconds, so with startTimeSpawns at 0.1 about five are
                    // visible at once.
                    Destroy(shadow,0.5f);
                    timeSpawns = startTimeSpawns;
                }
                else
                {
                    timeSpawns -= Time.deltaTime;
                }

            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer == trapsLayer)
            {
                // GameOver fades out and reloads the scene a second later. Hiding the player stops
                // further movement and trigger events in the meantime.
                GameManager.instance.GameOver();
                gameObject.SetActive(false);
            }
            if (other.CompareTag("Door"))
            {
                gameObject.SetActive(false);
                GameManager.instance.NextLevel();
            }
            if (other.CompareTag("Collections")) //接触到收集品
            {
                // Adds 0.02 to the shared static pool that Player drains while flying. Nothing
                // here caps it at PowerMax.
                Player.PowerTime += 0.02f; //增加体力
                audioSource.PlayOneShot(audioClip[0]); //播放声音
            }

            
        }
    }
