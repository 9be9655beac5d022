using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武器库 ItemUI：图标和锁定状态；按钮在自身物体上。
/// </summary>
public class UI_Arsenal_ItemUI : MonoBehaviour
{
    public Image icon;
    public GameObject lockUI;

    private int m_id;

    /// <summary>
    /// Index of the item in the page shown.
    /// </summary>
    public int ID
    {
        get { return m_id; }
    }

    public void SetItemData(UI_ArsenalManagerUI.ItemData data, int id)
    {
        m_id = id;
        SetItemData(data);
    }

    /// <summary>
    /// 显示图标和是否锁定
    /// </summary>
    public void SetItemData(UI_ArsenalManagerUI.ItemData data)
    {
        icon.sprite = data.itemInfo.icon;
        lockUI.SetActive(!data.itemInfo.isUnlock);
    }

    /// <summary>
    /// The button must sit on this object, since the click handler looks the card up on it.
    /// </summary>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        GetComponent<GUI_Button>().SetNewListener(clickEvent);
    }
}
