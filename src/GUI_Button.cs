using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 按钮：点击时先调用 onClick，再调用唯一的委托（参数为按钮物体）。
/// </summary>
public class GUI_Button : Button
{
    public delegate void OnGUI_ButtonEventClick(GameObject go);
    private OnGUI_ButtonEventClick m_clickEvent;

    /// <summary>
    /// Replaces the listener, so setting it again (even every frame) never adds a second one.
    /// </summary>
    public void SetNewListener(OnGUI_ButtonEventClick clickEvent)
    {
        m_clickEvent = clickEvent;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Checked first: an onClick listener may hide the button.
        bool canClick = IsActive() && IsInteractable();
        base.OnPointerClick(eventData);
        if (canClick && m_clickEvent != null)
        {
            m_clickEvent(gameObject);
        }
    }

    /// <summary>
    /// 设置子物体中的文本
    /// </summary>
    public void SetText(string text)
    {
        Text textUI = GetComponentInChildren<Text>();
        if (textUI != null)
        {
            textUI.text = text;
        }
    }
}
