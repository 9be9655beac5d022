/*
 * Lays out a row of tab buttons across its RectTransform and switches which main menu panel is
 * visible. Unity's layout pass calls CalculateLayoutInputHorizontal, and that runs ResetButtons to
 * size and place every button from the current tab. The SetLayout methods stay empty because
 * placement already happens there. Start wires each button's click to ShowUI, hides every known
 * panel and shows the one for the current tab. ShowUI hides the old panel, stores the new tab,
 * lays the buttons out again and shows the new panel. The current tab is kept in a static field,
 * so all instances share it and it outlasts a scene reload.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_ButtonTabGroup : LayoutGroup
{
    public UI_ButtonTab[] buttons;
    public float buttonHigh = 100;
    private float groupWidth = 1080;
    /// <summary>
    /// Static, so every group instance reads and writes one selection; Battle is the tab shown
    /// until ShowUI picks another.
    /// </summary>
    private static UI_ButtonTab.UIType m_currentButtonID = UI_ButtonTab.UIType.Battle;
    public UI_ButtonTab.UIType currentButtonID { get { return m_currentButtonID; } }
    protected override void OnTransformChildrenChanged()
    {
        // Marks the layout dirty so that adding or removing children under this object makes a
        // later layout pass run ResetButtons again.
        SetDirty();
    }
    public override void SetLayoutVertical()
    {
    }

    public override void SetLayoutHorizontal()
    {
    }

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        ResetButtons();
    }

    public override void CalculateLayoutInputVertical()
    {
        
    }
    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].SetNewListener(button_Onlick);
        }
        HideUI();
        SetUIActive(currentButtonID, true);
    }
    void ResetButtons()
    {
        if (buttons.Length <= 0)
        {
            return;
        }
        RectTransform rectTransform = GetComponent<RectTransform>();
        groupWidth = rectTransform.rect.width;
        // The width is split into one more slot than there are buttons, because the selected tab
        // takes two slots. Example: width 1000 with 4 buttons gives slots of 200, and the selected
        // button is 400 wide.
        float buttonWidth = groupWidth / (buttons.Length+1);
        float curX = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            UI_ButtonTab button = buttons[i];
            // Example with 4 slots of 200 and index 1 selected: index 0 gets x = 0 - 400 + 0 =
            // -400, and index 1 gets 200 - 400 + 100 = -100. After that curX is 200, so indexes 2
            // and 3 get 200 and 400, and every button after the selected one moves right by one
            // slot.
            if (button.uiType == currentButtonID)
            {
                // The selected tab is also 20 taller and raised by 10.
                button.SetSize(buttonWidth*2, buttonHigh+20);
                button.transform.localPosition = new Vector3(i * buttonWidth - buttons.Length * buttonWidth * 0.5f + buttonWidth * 0.5f, 10, 0);
                button.Highlight();
                curX = buttonWidth;
            }
            else
            {
                button.SetSize(buttonWidth, buttonHigh);
                button.transform.localPosition = new Vector3(i * buttonWidth - buttons.Length * buttonWidth * 0.5f + curX, 0, 0);
                button.ClearHighlight();
            }
            // Each button's id is rewritten with its array index on every layout pass.
            button.id = i;
        }
    }

    void button_Onlick(GameObject go)
    {
        ShowUI(go.GetComponent<UI_ButtonTab>().uiType);
    }
    public void ShowUI(UI_ButtonTab.UIType type)
    {
        // Choosing the tab that is already shown does nothing, so its panel is not hidden and
        // shown again.
        if (type == m_currentButtonID)
            return;
        SetUIActive(m_currentButtonID,false);
        m_currentButtonID = type;
        // ResetButtons sets sizes and positions directly, so the new selection widens at once
        // instead of on a later layout pass.
        ResetButtons();
        SetUIActive(m_currentButtonID,true);
    }

    void HideUI()
    {
        // Each panel is hidden only when its instance exists.
        if (UI_GameLevelListUI.instance != null)
        {
            UI_GameLevelListUI.instance.Hide();
        }
        if (UI_HuntUI.instance != null)
        {
            UI_HuntUI.instance.Hide();
        }
        if (UI_BattleUI.instance != null)
        {
            UI_BattleUI.instance.Hide();
        }
        if (UI_ArsenalManagerUI.instance != null)
        {
            UI_ArsenalManagerUI.instance.Hide();
        }
        if (UI_StoreManagerUI.instance != null)
        {
            UI_StoreManagerUI.instance.Hide();
        }
    }

    void SetUIActive(UI_ButtonTab.UIType uiID, bool isShow)
    {
        // Keeps panels from being shown or hidden when this runs outside play mode, such as in the
        // editor.
        if (!Application.isPlaying)
            return;
        // Each tab type maps to one panel singleton; a type with no case here changes nothing.
        switch (uiID)
        {
            case UI_ButtonTab.UIType.GameLevel:
                if (isShow)
                {
                    UI_GameLevelListUI.instance.Show();
                }
                else
                {
                    UI_GameLevelListUI.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Hunt:
                if (isShow)
                {
                    UI_HuntUI.instance.Show();
                }
                else
                {
                    UI_HuntUI.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Battle:
                if (isShow)
                {
                    UI_BattleUI.instance.Show();
                }
                else
                {
                    UI_BattleUI.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Arsenal:
                if (isShow)
                {
                    UI_ArsenalManagerUI.instance.Show();
                }
                else
                {
                    UI_ArsenalManagerUI.instance.Hide();
                }
                break;
            case UI_ButtonTab.UIType.Store:
                if (isShow)
                {
                    UI_StoreManagerUI.instance.Show();
                }
                else
                {
                    UI_StoreManagerUI.instance.Hide();
                }
                break;
        }
    }
}
