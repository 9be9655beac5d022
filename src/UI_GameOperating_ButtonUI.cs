/*
 * Maps on-screen controls to the shooting player: dragging over this object turns the view, and
 * the aim and fire buttons call the player controller. The drag events only record how far the
 * pointer moved. Update applies the last recorded movement every frame while a drag is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_GameOperating_ButtonUI : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    public GUI_Button aimButton;
    public GUI_Button fireButton;

    private Vector2 inputPosition;
    private Vector2 rotateSpeed;
    private bool isDrag = false;
    void Start()
    {
        aimButton.SetNewListener(aimButton_OnClick);
        fireButton.SetNewListener(fireButton_OnClick);
    }

    private void Update()
    {
        if (isDrag)
        {
            // The last rotateSpeed is applied again every frame until OnDrag replaces it or the
            // drag ends.
            ShootingPlayerController.instance.RotateView(rotateSpeed);
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        ShootingPlayerController.instance.StartRotateView();
        inputPosition = eventData.position;
        isDrag = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Speed is half the pointer's movement since the last drag event: moving 40 pixels right
        // gives (20, 0).
        rotateSpeed = (eventData.position - inputPosition) * 0.5f;
        inputPosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

    void aimButton_OnClick(GameObject go)
    {
        // The second check reads the status again after Aim has been called, so its outcome
        // depends on the status that Aim leaves.
        if (ShootingPlayerController.instance.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait)
        {
            ShootingPlayerController.instance.Aim();

            Debug.Log("Aim");
        }
        if (ShootingPlayerController.instance.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            ShootingPlayerController.instance.CancelAim();

            Debug.Log("CancelAim");
        }

    }

    void fireButton_OnClick(GameObject go)
    {
        ShootingPlayerController.instance.Fire();

        Debug.Log("Fire");
    }
}
