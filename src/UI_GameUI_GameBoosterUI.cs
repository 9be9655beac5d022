/*
 * One booster button in the HUD. Start loads the booster's stored count, greys the button when
 * none are left, and shows the button only in score-goal levels. UI_GameUI's click handler calls
 * UseBooster. That refuses when this button is used up or the player already has that booster
 * active. Otherwise it sets the player's flag, spends one from the stored count and greys the
 * button, so each button works at most once while it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI_GameBoosterUI : MonoBehaviour
{
    public GUI_Button button;
    public ShootingGameBooster booster;
    public GameObject countUI;
    public Text countText;
    public Image icon;
    private GUI_Materials guiMaterials;
    /// <summary>
    /// Starts true; it is cleared when the stored count is empty or after one use.
    /// </summary>
    private bool haveBooster = true;

    void Start()
    {
        guiMaterials = GetComponent<GUI_Materials>();
        booster.Load();
        if (booster.count <= 0)
        {
            countUI.SetActive(false);
            haveBooster = false;
            guiMaterials.SetGrayShader();
        }
        icon.sprite = booster.icon;
        // Outside a level only the count and the icon are set up.
        if (GameController.instance == null)
            return;
        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                gameObject.SetActive(true);
                break;
            case ShootingGameGoalType.Kill:
                gameObject.SetActive(false);
                break;
        }
    }
    private void Update()
    {
        // The count text refreshes only while the count panel is shown; Start hides that panel
        // when the booster is empty.
        if (countUI.activeSelf)
        {
            countText.text = booster.count.ToString();
        }
    }
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }

    public void SetGrayShader()
    {
        guiMaterials.SetGrayShader();
    }

    public bool UseBooster()
    {
        if (!haveBooster)
            return false;
        switch (booster.type)
        {
            case ShootingGameBooster.BoosterType.ClearWind:
                // Each type is refused when the player already has it active, so two buttons of
                // one type cannot both be spent.
                if (ShootingPlayerController.instance.useClearWind)
                    return false;
                ShootingPlayerController.instance.useClearWind = true;
                // Clear wind also asks GameController to remove the wind.
                GameController.instance.ClearWind();
                break;
            case ShootingGameBooster.BoosterType.MaxZoom:
                if (ShootingPlayerController.instance.useMaxZoom)
                    return false;
                ShootingPlayerController.instance.useMaxZoom = true;
                break;
            case ShootingGameBooster.BoosterType.ScoreBouns:
                if (ShootingPlayerController.instance.useScoreBouns)
                    return false;
                ShootingPlayerController.instance.useScoreBouns = true;
                break;
        }
        // Reached only on success: spends one stored booster and disables this button.
        booster.ChangeCount(-1);
        SetGrayShader();
        haveBooster = false;
        return true;
    }
}
