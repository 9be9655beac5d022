using UnityEngine;

/// <summary>
/// 组件单例基类：Awake 时记下实例，Show/Hide 开关所在物体。
/// </summary>
public class Cyvotor_ComponentSingletonObject<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    /// <summary>
    /// The last instance set; reads as null once its object is destroyed.
    /// </summary>
    public static T instance
    {
        get { return m_instance; }
    }

    public void SetInstance(T t)
    {
        m_instance = t;
    }

    public virtual void Awake()
    {
        SetInstance(this as T);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
