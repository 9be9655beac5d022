using UnityEngine;

/// <summary>
/// Shakes its object around where it stood for a moment, then puts it back there.
/// </summary>
public class CameraShake : MonoBehaviour
{
    private float shakeTime = 0.2f;
    private float shakeRange = 0.05f;
    private float shakeTimeLeft;
    private Vector3 restPosition;

    /// <summary>
    /// A shake called during another one lengthens it and keeps the first rest position.
    /// </summary>
    public void ToShake()
    {
        if (shakeTimeLeft <= 0) restPosition = transform.localPosition;
        shakeTimeLeft = shakeTime;
    }

    void Update()
    {
        if (shakeTimeLeft <= 0) return;
        shakeTimeLeft -= Time.deltaTime;
        if (shakeTimeLeft > 0)
        {
            transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeRange;
        }
        else
        {
            transform.localPosition = restPosition;
        }
    }
}
