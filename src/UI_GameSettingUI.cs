/*
 * Settings panel that starts hidden and copies the stored settings into its controls: the control
 * scheme into a dropdown, and sound and music into toggles. Its public handlers write changes
 * back, and each toggle is the inverse of the audio manager's off flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_GameSettingUI : Cyvotor_ComponentSingletonObject<UI_GameSettingUI>
{
    public GUI_Button closeButton;
    public Dropdown dropdown;
    public Toggle soundToggle;
    public Toggle musicToggle;
    void Start()
    {
        Hide();
        closeButton.SetNewListener(closeButton_OnClick);
        // Options are listed as Touch then Button, and the dropdown index is cast to and from
        // GameOperatingType, so this order must match the enum's numeric values.
        dropdown.options = new List<Dropdown.OptionData> { new Dropdown.OptionData(GameOperatingType.Touch.ToString()) ,new Dropdown.OptionData(GameOperatingType.Button.ToString()) };
        dropdown.value = (int)GameSettingController.inter.gameOperatingType;
        soundToggle.isOn = !Cyvotor_AudioManager.soundOff;
        musicToggle.isOn = !Cyvotor_AudioManager.musiceOff;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void closeButton_OnClick(GameObject go)
    {
        Hide();
    }

    public void OnSoundToggleChange(bool boolValue)
    {
        Cyvotor_AudioManager.soundOff = !boolValue;
    }

    public void OnMusicToggleChange(bool boolValue)
    {
        Cyvotor_AudioManager.musiceOff = !boolValue;
    }

    public void OnOperatingChange(int changeValue)
    {
        GameSettingController.inter.gameOperatingType = (GameOperatingType)changeValue;
    }
}
