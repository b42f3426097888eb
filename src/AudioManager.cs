/*
 * Keeps the background music in step with a saved on/off flag. Start reads the "IsPlayAudio"
 * preference (default 1) into isPlay and sets the button sprite. Update then plays or pauses the
 * AudioSource whenever its state disagrees with the flag. ControlAudio, the button hook, flips the
 * saved value so the next Update applies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    private int isPlay; //标记音乐是否正在播放  1：正在播放  0：已经关闭
    public GameObject SoundButton; //对应音效按钮GameObject
    public Sprite AudioOn; //打开音效的按钮图片
    public Sprite AudioOff; //关闭音效的按钮图片

    /// 判断当前是播放还是关闭音效
    void Start()
    {
        isPlay = PlayerPrefs.GetInt("IsPlayAudio", 1); //读取isPlay的值，默认为1
        if (isPlay == 1)
        {
            SoundButton.GetComponent<Image>().sprite = AudioOn; //设置SoundButton图片为播放的图片
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = AudioOff; //设置SoundButton图片为关闭的图片
        }
    }
    
    void Update()
    {
        // Checking isPlaying stops Play from being called again every frame, and each switch also
        // updates the sprite.
        if (isPlay == 1 && !audioSource.isPlaying) //isPlay为1标记音乐是正在播放
        {
            PlayAudio();

        }else if (isPlay == 0 && audioSource.isPlaying)
        {
            StopAudio();
        }
    }

    //播放音效
    void PlayAudio()
    {
        audioSource.Play(); //播放音乐
        SoundButton.GetComponent<Image>().sprite = AudioOn; //设置为播放按钮

    }
    //关闭音效
    void StopAudio()
    {
        audioSource.Pause(); //暂停播放音乐
        SoundButton.GetComponent<Image>().sprite = AudioOff; //对应按钮设置为关闭按钮
    }
    
    //控制音效是否播放
    public void ControlAudio()
    {
        // The value is reread from storage instead of using isPlay. A stored value other than 0 or
        // 1 matches neither branch and stays as it is.
        isPlay = PlayerPrefs.GetInt("IsPlayAudio", 1);
        if (isPlay == 1)
        {
            PlayerPrefs.SetInt("IsPlayAudio", 0);
            isPlay = PlayerPrefs.GetInt("IsPlayAudio", 0);
        }else if (isPlay == 0)
        {
            PlayerPrefs.SetInt("IsPlayAudio",1);
            isPlay = PlayerPrefs.GetInt("IsPlayAudio", 1);
        }
    }
} 
