/*
 * Plays one-shot sound effects through soundSource and keeps musicSource looping, with both on/off
 * switches stored in PlayerPrefs. Awake publishes the instance as inter and brings the music in
 * line with the saved switch. Setting musiceOff later does the same through ResetMusic, but only
 * when an instance exists.
 */
using UnityEngine;

/// <summary>
/// 音频管理（每个场景一个）：播放音效，循环播放音乐；音效、音乐开关保存在 PlayerPrefs。
/// </summary>
public class Cyvotor_AudioManager : MonoBehaviour
{
    private static Cyvotor_AudioManager m_inter;
    public static Cyvotor_AudioManager inter
    {
        get { return m_inter; }
    }

    public AudioSource soundSource;
    public AudioSource musicSource;

    public static bool soundOff
    {
        // A missing key reads as 0, so sound starts switched on.
        get { return PlayerPrefs.GetInt("SoundOff") == 1; }
        set { PlayerPrefs.SetInt("SoundOff", value ? 1 : 0); }
    }

    /// <summary>
    /// Turning the music off stops it at once; turning it on restarts it.
    /// </summary>
    public static bool musiceOff
    {
        get { return PlayerPrefs.GetInt("MusicOff") == 1; }
        set
        {
            PlayerPrefs.SetInt("MusicOff", value ? 1 : 0);
            if (m_inter != null)
            {
                m_inter.ResetMusic();
            }
        }
    }

    void Awake()
    {
        m_inter = this;
        ResetMusic();
    }

    /// <summary>
    /// 播放音效；设置或片段为空、音效关闭时不播放。
    /// </summary>
    public void Play(Cyvotor_AudioSetting setting)
    {
        if (soundOff || setting == null || setting.clip == null)
        {
            return;
        }
        soundSource.PlayOneShot(setting.clip, setting.volume);
    }

    private void ResetMusic()
    {
        musicSource.loop = true;
        if (musiceOff)
        {
            musicSource.Stop();
        }
        else if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }
}
