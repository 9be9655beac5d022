/*
 * Greys out or restores a UI subtree by giving every Graphic beneath this object one shared grey
 * material, or by clearing that material.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 置灰：给物体下所有 Graphic 换上共用的灰色材质，或取消。
/// </summary>
public class GUI_Materials : MonoBehaviour
{
    private static Material m_grayMaterial;

    public void SetGrayShader()
    {
        // Built once on first use and shared by all instances, as a grey-tinted material on the UI
        // default shader.
        if (m_grayMaterial == null)
        {
            m_grayMaterial = new Material(Shader.Find("UI/Default"));
            m_grayMaterial.name = "GUI_Gray";
            m_grayMaterial.color = Color.gray;
        }
        SetMaterial(m_grayMaterial);
    }

    public void CancelGrayShader()
    {
        SetMaterial(null);
    }

    /// <summary>
    /// Inactive children too, so parts shown later match.
    /// </summary>
    private void SetMaterial(Material material)
    {
        foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
        {
            graphic.material = material;
        }
    }
}
