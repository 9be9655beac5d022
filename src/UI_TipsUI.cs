/*
 * A singleton panel that hides itself on Awake and hides again whenever its close button is
 * clicked.
 */
using UnityEngine;

/// <summary>
/// 金币不足提示：开始时隐藏，关闭按钮隐藏它。
/// </summary>
public class UI_TipsUI : Cyvotor_ComponentSingletonObject<UI_TipsUI>
{
    public GUI_Button closeButton;

    public override void Awake()
    {
        base.Awake();
        closeButton.SetNewListener(closeButton_OnClick);
        Hide();
    }

    void closeButton_OnClick(GameObject go)
    {
        Hide();
    }
}
