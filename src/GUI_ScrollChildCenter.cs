using UnityEngine;

/// <summary>
/// 滚动列表居中：content 为滚动内容。
/// </summary>
public class GUI_ScrollChildCenter : MonoBehaviour
{
    public RectTransform content;
}
