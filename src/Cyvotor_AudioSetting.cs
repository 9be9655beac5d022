/*
 * Holds a clip and its one-shot volume for Cyvotor_AudioManager.Play.
 */
using UnityEngine;

/// <summary>
/// 音效设置：要播放的片段和音量。
/// </summary>
[System.Serializable]
public class Cyvotor_AudioSetting
{
    public AudioClip clip;
    [Range(0, 1)]
    public float volume = 1;
}
