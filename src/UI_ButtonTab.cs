/*
 * Tab button for switching between the main screens. Awake caches the Image and GUI_Button on the
 * object and the Name, Icon and Icon/IconImage children. Because the class also runs in edit mode,
 * each public method calls Awake itself when those references are still missing. Highlight and
 * ClearHighlight switch between the selected look and the compact, dimmed look.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ButtonTab : MonoBehaviour {
    public enum UIType
    {
        GameLevel,
        Hunt,
        Battle,
        Arsenal,
        Store,
    }

    Image background;
    Image iconImage;
    GUI_Button button;

    Text nameUI;
    Transform iconUI;

    int m_id;
    [SerializeField]UIType UiType;

    static bool ReadOnly = true;

    public int id
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public UIType uiType
    {
        get { return UiType; }
        set { UiType = value; }
    }

    public Color highlightColor = Color.green;
    public Color standardColor = Color.white;

    void Awake()
    {
        background = GetComponent<Image>();
        button = GetComponent<GUI_Button>();
        nameUI = transform.Find("Name").GetComponent<Text>();
        iconUI = transform.Find("Icon");
        iconImage = iconUI.Find("IconImage").GetComponent<Image>();

        gameObject.GetComponent<GUI_Button>().onClick.AddListener(OddsOb);
    }

    /// <summary>
    /// Runs on every click. For the HEIBAO game type, when ObOdds2 is set and HBCount is below 10,
    /// it switches HbUiManager to its DAYOFGOLD panel type.
    /// </summary>
    public void OddsOb()
    {
        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.HEIBAO)
        {
            if (ExternalAndroidController.Inter.ObOdds2 && ExternalAndroidController.Inter.HBCount < 10)
            {
                HbUiManager.Inter.HBUiType = HbUiManager.HbUiType.DAYOFGOLD;  //每日赠送
            }
        }
    }

        public void SetID(int setID)
    {
        id = setID;
    }

    /// <summary>
    /// Selected look: highlight background, fully visible name, and the icon shifted 70 units left
    /// at full size and untinted.
    /// </summary>
    public void Highlight()
    {
        if (nameUI == null)
        {
            Awake();
        }

        background.color = highlightColor;
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 1);
        iconUI.localPosition = new Vector3(-70, 0, 0);
        iconUI.localScale = Vector3.one;
        if (iconImage != null)
        {
            iconImage.color = Color.white;
        }
    }

    /// <summary>
    /// Unselected look: name alpha 0, and the icon centered at 70% scale and tinted 70% gray.
    /// </summary>
    public void ClearHighlight()
    {
        if (nameUI == null)
        {
            Awake();
        }

        background.color = standardColor;
        nameUI.color = new Color(nameUI.color.r, nameUI.color.g, nameUI.color.b, 0);
        iconUI.localPosition = new Vector3(0, 0, 0);
        iconUI.localScale = Vector3.one * 0.7f;
        if (iconImage != null)
        {
            iconImage.color = new Color(0.7f, 0.7f, 0.7f, 1);
        }

    }

    public void SetSize(float width, float high)
    {
        if (background == null)
        {
            Awake();
        }

        background.rectTransform.sizeDelta = new Vector2(width, high);
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick buttonEvent)
    {
        if (button == null)
        {
            Awake();
        }
        button.SetNewListener(buttonEvent);
    }
}
