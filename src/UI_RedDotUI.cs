/*
 * Drives the aiming reticle for the ShootingPlayerController found among its parents. Start
 * subscribes to the player's status-change and reset events. Entering Aim shows ui unless the
 * player is AI-controlled, and any other status or a reset hides it. Each frame, while the charge
 * bar is active, it copies the aim value into the bar's fill and sizes the red dot as a fraction
 * of this rect. While aiming it also writes a target label from fireData based on the level's goal
 * type, and it clears the label otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 准星UI
/// </summary>
public class UI_RedDotUI : MonoBehaviour 
{
    public GameObject ui;
    public Image slider;//蓄力条
    public Text targetNameText;
    public RectTransform redDot;//准星物体

    private ShootingPlayerController playerController;//角色控制器

    private RectTransform m_rect;
    private Vector2 screenSize;
	// Use this for initialization
	void Start () 
    {
        m_rect = GetComponent<RectTransform>();

        // Start needs a ShootingPlayerController among the parents, because it subscribes to that
        // controller's events straight away.
        playerController = GetComponentInParent<ShootingPlayerController>();
        playerController.onPlayerGamingStatusChange += OnPlayerGamingStatusChange;
        playerController.onResetPlayer += OnPlayerReset;

        ui.SetActive(false);
	}
	
	
	// Update is called once per frame
    void Update() 
    {
        if (playerController == null)
        {
            return;
        }

        // activeSelf checks only the bar's own flag, so this runs even while a parent such as ui
        // is hidden.
        if (slider.gameObject.activeSelf)
        {
            slider.fillAmount = playerController.getAimValue;

            screenSize = new Vector2(m_rect.rect.width, m_rect.rect.height);
            // uSize and vSize are fractions of this rect: 0.1 by 0.05 on a 1920x1080 rect gives a
            // 192x54 dot.
            redDot.sizeDelta = new Vector2(screenSize.x * playerController.redDot.uSize, screenSize.y * playerController.redDot.vSize);
            
            
        }

        if (playerController.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim && GameController.instance != null)
        {
            switch (GameController.instance.gameLevel.goalType)
            {
                //根据分数进行
                case ShootingGameGoalType.Score:

                    // When fireData is null, the label keeps its last text.
                    if (playerController.fireData != null)
                    {
                        if (playerController.fireData.ring > 0)
                        {
                            // A ring above zero is shown as points; zero or less clears the label.
                            targetNameText.text = playerController.fireData.ring + "点";
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }

                        // Battle mode clears the ring text that was just written, so the label
                        // stays empty there.
                        if (GameController.instance.gameLevel.gameMode == ShootingGameMode.Battle)
                        {
                            targetNameText.text = string.Empty;
                        }
                    }

                    break;

                //根据击杀的类型
                case ShootingGameGoalType.Kill:

                    if(playerController.fireData != null)
                    {
                        if (playerController.fireData.targets.Count > 0)
                        {
                            // Only the first target in the list is named.
                            ShootingTarget target = playerController.fireData.targets[0];

                            targetNameText.text = target.name;
                        }
                        else
                        {
                            targetNameText.text = string.Empty;
                        }
                    }

                    break;
            }
             
        }
        else
        {
            targetNameText.text = string.Empty;
        }
    }


    /// <summary>
    /// 角色状态改变时调用的委托方法
    /// </summary>
    /// <param name="changeStatus"></param>
    private void OnPlayerGamingStatusChange(ShootingPlayerController.PlayerGamingStatus changeStatus)
    {
        if (changeStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            // AI-controlled players never show the reticle.
            if (!playerController.isAIControl)
            {
                ui.SetActive(true);
            }
        }
        else
        {
            ui.SetActive(false);
        }
    }

    /// <summary>
    /// 角色重置
    /// </summary>
    private void OnPlayerReset()
    {
        ui.SetActive(false);
    }
}
