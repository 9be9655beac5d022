using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 运行时补间：在自身物体上把缩放或摄像机视野从 from 变到 to，用时 animationTime（缩放时间）。
/// </summary>
public class Cyvotor_TweenRuntime : MonoBehaviour
{
    public enum TweenType
    {
        Scale,
        FieldOfView,
    }

    [System.Serializable]
    public class Tween
    {
        public TweenType type;
        /// <summary>
        /// FieldOfView uses x only.
        /// </summary>
        public Vector3 from;
        public Vector3 to;
    }

    public List<Tween> tweens = new List<Tween>();
    public float animationTime = 0.3f;

    private float m_playTime;
    private bool m_isPlaying;
    private Camera m_camera;

    /// <summary>
    /// Enables the component (it may have been disabled to stop it) and starts from time 0.
    /// </summary>
    public void Play()
    {
        enabled = true;
        m_isPlaying = true;
        m_playTime = 0;
        PlayAtTime(0);
    }

    void Update()
    {
        if (!m_isPlaying)
        {
            return;
        }
        m_playTime += Time.deltaTime;
        PlayAtTime(m_playTime);
        if (m_playTime >= animationTime)
        {
            m_isPlaying = false;
        }
    }

    void OnDisable()
    {
        m_isPlaying = false;
    }

    /// <summary>
    /// 应用 t 秒时的状态（超出范围按首尾处理）。
    /// </summary>
    public void PlayAtTime(float t)
    {
        float value = animationTime > 0 ? Mathf.Clamp01(t / animationTime) : 1;
        for (int i = 0; i < tweens.Count; i++)
        {
            Vector3 current = Vector3.Lerp(tweens[i].from, tweens[i].to, value);
            switch (tweens[i].type)
            {
                case TweenType.Scale:
                    transform.localScale = current;
                    break;
                case TweenType.FieldOfView:
                    if (m_camera == null)
                    {
                        m_camera = GetComponent<Camera>();
                    }
                    m_camera.fieldOfView = current.x;
                    break;
            }
        }
    }

    /// <summary>
    /// Sets every axis of the first tween's from and to.
    /// </summary>
    public void SetFirstTweenValue(float from, float to)
    {
        if (tweens.Count > 0)
        {
            tweens[0].from = Vector3.one * from;
            tweens[0].to = Vector3.one * to;
        }
    }
}
