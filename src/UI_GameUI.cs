/*
 * Drives the in-game HUD from GameController. Start subscribes to the wind, fired and alert
 * events, hooks up the pause and booster buttons, hides the optional panels, and then shows only
 * those that fit the level's mode, limit and goal. Update redraws the score text and slider every
 * frame, while the event handlers update the wind arrow, the hit label and the alert panel as
 * events arrive. maxScore, the three-star score, is set in Start and scales both the slider and
 * the star markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameUI : Cyvotor_ComponentSingletonObject<UI_GameUI>
{
    [Header("UIs")]
    public GameObject windUI;
    public GameObject gameLevelUI;
    public GameObject bulletUI;
    public GameObject timeRaceUI;
    public GameObject killUI;
    public GameObject scoreUI;
    public GameObject battleUI;
    public GameObject scoreHUDUI;
    public GameObject alertUI;
    public Transform arrowIcon; 

    [Header("UIComponent")]
    public Text windText;
    public Text scoreText;
    public Text hitScoreText;
    public Slider scoreSlider;
    public Cyvotor_TweenRuntime[] stars;

    [Header("Button")]
    public GUI_Button pauseButton; 
    public GUI_Button clearWindButton;
    public GUI_Button maxZoomButton;
    public GUI_Button scoreBounsButton;

    private float maxScore;
    public override void Awake()
    {
        SetInstance(this);
    }
    void Start()
    {
        // With no GameController nothing is wired up, and Update does nothing either.
        if (GameController.instance == null)
            return;
        GameController.instance.onWindUpdate += OnWindUpdate;
        GameController.instance.onFired += OnFired;
        GameController.instance.onAlert += OnAlert;
        if (GameController.instance.haveWind)
        {
            windUI.SetActive(true);
        }
        else
        {
            windUI.SetActive(false);
        }
        pauseButton.SetNewListener(pauseButton_OnClick);
        clearWindButton.SetNewListener(GameBooster_OnClick);
        maxZoomButton.SetNewListener(GameBooster_OnClick);
        // All three boosters share one handler, which tells them apart by the booster component on
        // the clicked object.
        scoreBounsButton.SetNewListener(GameBooster_OnClick);

        //default close UI
        battleUI.SetActive(false);
        gameLevelUI.SetActive(true);
        bulletUI.SetActive(false);
        timeRaceUI.SetActive(false);
        killUI.SetActive(false);
        scoreUI.SetActive(false);
        alertUI.SetActive(false);

        // The three-star score is the full scale for the slider and the star markers.
        maxScore = GameController.instance.gameLevel.GetStarScore(3);
        //show UI
        switch (GameController.instance.gameLevel.gameMode)
        {
            case ShootingGameMode.Levels:
                pauseButton.gameObject.SetActive(true);
                float width = scoreSlider.GetComponent<RectTransform>().sizeDelta.x;
                for (int i = 0; i < stars.Length; i++)
                {
                    float starScore = GameController.instance.gameLevel.GetStarScore(i + 1);
                    // Each star sits at its score's share of the slider width, measured from the
                    // slider's centre. Example: width 600, max 900 and a star score of 300 give
                    // 1/3 * 600 - 300 = -100; the third star lands at 300, the right end.
                    float posX = starScore / maxScore;
                    stars[i].transform.localPosition = new Vector3((posX*width)-width*0.5f, 40, 0);

                }
                switch (GameController.instance.gameLevel.limitType)
                {
                    case ShootingGameLimitType.Bullet:
                        bulletUI.SetActive(true);
                        break;
                    case ShootingGameLimitType.Time:
                        timeRaceUI.SetActive(true);
                        break;
                }
                switch (GameController.instance.gameLevel.goalType)
                {
                    case ShootingGameGoalType.Score:
                        scoreUI.SetActive(true);
                        break;
                    case ShootingGameGoalType.Kill:
                        killUI.SetActive(true);
                        break;
                }
                break;
            // Battle mode uses its own panel and has no pause button.
            case ShootingGameMode.Battle:
                battleUI.SetActive(true);

                pauseButton.gameObject.SetActive(false);
                break;
        }
        // The hit label stays hidden until the first shot.
        scoreHUDUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameController.instance == null)
            return;
        float score = GameController.instance.gamingData.gameScore;
        // Shows the current score against the three-star score; the slider is full when the score
        // reaches it.
        scoreText.text = "分数:" + score.ToString()+"/"+ GameController.instance.gameLevel.GetStarScore(3);
        scoreSlider.value = score / maxScore;
    }

    void pauseButton_OnClick(GameObject go)
    {
        UI_PauseUI.instance.Show();
    }
    void OnWindUpdate(Vector3 dir, float inten)
    {
        // Vector3.Angle is unsigned (0 to 180), so the sign comes from dir.x: wind with positive x
        // gets a negative z angle, which turns the arrow clockwise. Example: dir (1, 0, 0) gives
        // 90, which becomes -90.
        float angle = Vector3.Angle(Vector3.up, dir);
        angle = dir.x > 0 ? -angle : angle;
        arrowIcon.localEulerAngles = new Vector3(0, 0, angle);
        // Strength is shown with two decimals, so 1.5 shows as 1.50.
        windText.text = "风向:"+inten.ToString("0.00");
        windUI.SetActive(true);
        windUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }

    void GameBooster_OnClick(GameObject go)
    {
        UI_GameUI_GameBoosterUI boosterUI = go.GetComponent<UI_GameUI_GameBoosterUI>();
        // UseBooster returns false when the booster is used up or already active, and in that case
        // nothing here changes.
        if (boosterUI.UseBooster())
        {
            switch (boosterUI.booster.type)
            {
                case ShootingGameBooster.BoosterType.ClearWind:
                    // Clearing the wind also hides the wind panel; the other boosters make no HUD
                    // change here.
                    windUI.SetActive(false);
                    break;
                case ShootingGameBooster.BoosterType.MaxZoom:
                    break;
                case ShootingGameBooster.BoosterType.ScoreBouns:
                    break;
            }
        }
    }

    void OnFired(FireData data)
    {
        // The label depends on the level's goal: the ring value for score goals, the body part hit
        // for kill goals.
        switch (GameController.instance.gameLevel.goalType)
        {
            case ShootingGameGoalType.Score:
                if (!data.isMiss)
                {
                    // Example: ring 9 shows as X9.
                    hitScoreText.text = "X" + data.ring.ToString();
                }
                else
                {
                    hitScoreText.text = "未";
                }
                break;
            case ShootingGameGoalType.Kill:
                if (!data.isMiss)
                {
                    string organStr = string.Empty;
                    // Only the shot's first target names the body part.
                    switch (data.targets[0].organTargetType)
                    {
                        case ShootingOrganTargetType.Head:
                            organStr = "头部";
                            break;
                        case ShootingOrganTargetType.Neck:
                            organStr = "脖子";
                            break;
                        case ShootingOrganTargetType.Heart:
                            organStr = "心脏";
                            break;
                        case ShootingOrganTargetType.Lung:
                            organStr = "肺部";
                            break;
                        case ShootingOrganTargetType.LeftArm:
                            organStr = "左前腿";
                            break;
                        case ShootingOrganTargetType.RightArm:
                            organStr = "右前腿";
                            break;
                        case ShootingOrganTargetType.Body:
                            organStr = "躯干";
                            break;
                        case ShootingOrganTargetType.LeftLeg:
                            organStr = "左后腿";
                            break;
                        case ShootingOrganTargetType.RightLeg:
                            organStr = "右后腿";
                            break;
                    }
                    hitScoreText.text = "命中 " + organStr;
                }
                else
                {
                    hitScoreText.text = "未";
                }
                break;
        }
        // The label is shown and its tween replayed on every shot, hit or miss.
        scoreHUDUI.SetActive(true);
        scoreHUDUI.GetComponent<Cyvotor_TweenRuntime>().Play();
    }

    void OnAlert()
    {
        // After this, nothing in this class hides the alert panel.
        alertUI.SetActive(true);
    }
}
