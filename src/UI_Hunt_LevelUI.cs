/*
 * Renders one level tile in the hunt grid. SetLevel stores the GameLevel, loads its saved data,
 * and shows its number, star sprite and lock state. Locked tiles switch to the lock overlay and a
 * gray shader from the GUI_Materials on the same object; unlocked tiles cancel the shader. The
 * stored level is read back through level when the tile is clicked.
 */
using UnityEngine;
using UnityEngine.UI;


//关卡图标UI
public class UI_Hunt_LevelUI : MonoBehaviour 
{
    public Sprite star3Icon;
    public Sprite star2Icon;
    public Sprite star1Icon;
    public Text levelText;
    public Image starImage;

    public GameObject unlockUI, lockUI;

    private GUI_Materials m_guiMaterials;
    /// <summary>
    /// Looks up the component on first use and caches it in m_guiMaterials.
    /// </summary>
    public GUI_Materials gUI_Materials
    {
        get 
        {
            if(m_guiMaterials == null)
            {
                m_guiMaterials = GetComponent<GUI_Materials>();
            }

            return m_guiMaterials;
        }
    }

    //关卡数据
    private GameLevel m_level;

    /// <summary>
    /// 获取关卡信息
    /// </summary>
    public GameLevel level
    {
        get { return m_level; }
    }

	// Use this for initialization
	void Start () 
    {
		
	}
	
	

    /// <summary>
    /// 设置关卡
    /// </summary>
    /// <param name="setLevel"></param>
    public void SetLevel(GameLevel setLevel)
    {
        // A null level returns early, so the tile keeps its previous data and display.
        if(setLevel == null)
        {
            return;
        }

        m_level = setLevel;

        setLevel.LoadData();
        levelText.text = "关卡:" + (setLevel.levelID + 1);
        

        if(setLevel.isUnlock)
        {
            // The color is reset to white first because tiles are reused and a zero-star level
            // tints it.
            starImage.color = Color.white;
            //显示星星
            switch(setLevel.starCount)
            {
                //--------- 未获得星星 ---------
                case 0:

                    // Zero stars reuse the one-star sprite, tinted black at 40% alpha. A count
                    // outside 0–3 leaves the previous sprite in place.
                    starImage.color = new Color(0, 0, 0, 0.4f);

                    starImage.sprite = star1Icon;
                    break;

                //--------- 一颗星 ---------
                case 1:
                    starImage.sprite = star1Icon;
                    break;

                //--------- 两颗星 ---------
                case 2:
                    starImage.sprite = star2Icon;
                    break;

                //--------- 三颗星 ---------
                case 3:
                    starImage.sprite = star3Icon;
                    break;
            }

            unlockUI.SetActive(true);
            lockUI.SetActive(false);

            gUI_Materials.CancelGrayShader();
        }
        else
        {
            unlockUI.SetActive(false);
            lockUI.SetActive(true);

            gUI_Materials.SetGrayShader();
        }

        
    }
}
