/*
 * Gives this object's Camera a render texture sized to the screen and publishes it through the
 * static inter. LateUpdate rebuilds the texture whenever the screen size changes, including on the
 * first frame, since the cached size starts at 0.
 */
using UnityEngine;

public class ShootingMainCamera : MonoBehaviour
{
    private static ShootingMainCamera m_inter;
    public static ShootingMainCamera inter { get { return m_inter; } }
    private Camera m_camera;

    private RenderTexture m_renderTexture;
    public RenderTexture renderTexture
    {
        get { return m_renderTexture; }
    }
    private void Awake()
    {
        m_inter = this;
        m_camera = GetComponent<Camera>();
    }
    int screenWidth;
    int screenHeight;
    private void LateUpdate()
    {
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            RendTexture();
        }
    }
    void RendTexture()
    {
        if (m_renderTexture != null)
        {
            // The old texture is destroyed before the new one replaces it, so resizes do not pile
            // up textures.
            Destroy(m_renderTexture);
        }
        m_renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
        m_camera.targetTexture = m_renderTexture;
        RenderTexture.active = m_renderTexture;
    }
}
