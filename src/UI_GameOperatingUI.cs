using UnityEngine;
using UnityEngine.UI;

public class UI_GameOperatingUI : MonoBehaviour
{
    public GameObject buttonUI;
    // Start is called before the first frame update
    void Start()
    {
        // The mode is read once at Start, so a change in settings applies the next time this
        // screen loads.
        switch (GameSettingController.inter.gameOperatingType)
        {
            case GameOperatingType.Touch:
                buttonUI.SetActive(false);
                break;
            case GameOperatingType.Button:
                buttonUI.SetActive(true);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
