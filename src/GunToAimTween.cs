using UnityEngine;

/// <summary>
/// Raises the gun to the eye: over the given time the gun turns to the gun camera's rotation and
/// moves until its scope lens sits centred just in front of the camera.
/// </summary>
public class GunToAimTween : MonoBehaviour
{
    /// <summary>
    /// Distance of the lens in front of the gun camera at the end of the tween.
    /// </summary>
    private const float lensDistance = 0.1f;
    private Vector3 startLocalPosition;
    private Quaternion startLocalRotation;
    private Vector3 fromLocalPosition;
    private Quaternion fromLocalRotation;
    private Camera gunCamera;
    private Transform lens;
    private float tweenTime;
    private float playTime;
    private bool isPlaying;

    void Awake()
    {
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
    }

    /// <summary>
    /// Only the player's own raise plays the gun's aim sound.
    /// </summary>
    public void Play(float time, Camera gunCamera, Transform lens, bool isAI)
    {
        this.gunCamera = gunCamera;
        this.lens = lens;
        tweenTime = time;
        playTime = 0;
        fromLocalPosition = transform.localPosition;
        fromLocalRotation = transform.localRotation;
        isPlaying = true;
        if (!isAI) Cyvotor_AudioManager.inter.Play(GetComponent<ShootingGun>().toAimAudio);
        UpdateTween();
    }

    public void ResetPoses()
    {
        isPlaying = false;
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
    }

    void Update()
    {
        if (!isPlaying) return;
        playTime += Time.deltaTime;
        UpdateTween();
    }

    /// <summary>
    /// The end pose is worked out anew each frame in the parent's space, so the tween follows a
    /// camera that turns meanwhile.
    /// </summary>
    private void UpdateTween()
    {
        float t = tweenTime > 0 ? Mathf.Clamp01(playTime / tweenTime) : 1;
        Transform cameraTran = gunCamera.transform;
        Quaternion toRotation = cameraTran.rotation;
        // The lens is fixed on the gun, so its offset turns with the gun's rotation.
        Vector3 lensOffset = toRotation * Quaternion.Inverse(transform.rotation) * (lens.position - transform.position);
        Vector3 toPosition = cameraTran.position + cameraTran.forward * lensDistance - lensOffset;
        if (transform.parent != null)
        {
            toRotation = Quaternion.Inverse(transform.parent.rotation) * toRotation;
            toPosition = transform.parent.InverseTransformPoint(toPosition);
        }
        transform.localPosition = Vector3.Lerp(fromLocalPosition, toPosition, t);
        transform.localRotation = Quaternion.Slerp(fromLocalRotation, toRotation, t);
        if (t >= 1) isPlaying = false;
    }
}
