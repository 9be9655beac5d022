/*
 * Shows one level button: its number and star rating when the level is unlocked, or a lock and
 * grey shading when it is not, and passes clicks to a listener set by its owner.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameLevel_LevelIcon : MonoBehaviour
{
    public Text levelText;
    public Image starLevel;
    public Sprite[] starLevelSprite;
    public GameObject unlockUI;
    public GameObject lockUI;
    private GameLevel m_Level;
    public GameLevel getLevel
    {
        get
        {
            return m_Level;
        }
    }

    private GUI_Button button;
    private GUI_Materials gui_Materials;
    private void Awake()
    {
        button = GetComponent<GUI_Button>();
        gui_Materials = GetComponent<GUI_Materials>();
    }

    public void SetLevel(GameLevel level)
    {
        // Loads the level's saved data first so that isUnlock and starCount are current when they
        // are read.
        level.LoadData();
        m_Level = level;
        if (level.isUnlock)
        {
            unlockUI.SetActive(true);
            lockUI.SetActive(false);
            levelText.text = (level.levelID+1).ToString();
            // The sprite index is one below starCount, so 3 stars uses sprite 2; a count outside
            // the array keeps the current sprite.
            int starIndex = level.starCount-1;
            if (starIndex>=0&&starIndex<starLevelSprite.Length)
            {
                starLevel.sprite = starLevelSprite[starIndex];
            }
            // A level with no stars hides the star image.
            if (level.starCount==0)
            {
                starLevel.gameObject.SetActive(false);
            }
            gui_Materials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
            gui_Materials.SetGrayShader();
        }
    }
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        // Fetches the button here in case Awake has not run yet, for example when this is called
        // on an inactive object.
        if (button==null)
        {
            button = GetComponent<GUI_Button>();
        }
        button.SetNewListener(clickEvent);
    }
}
