// Stand-in for the Unity engine's UI (not the project's code): events, the event system's handler
// interfaces, graphics (state only), selectables that answer clicks, and layout groups.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI;

public abstract class Graphic : UIBehaviour
{
    static Material s_defaultMaterial;
    [SerializeField] internal Color m_Color = Color.white;
    [SerializeField] internal Material m_Material;

    public static Material defaultGraphicMaterial => s_defaultMaterial ?? (s_defaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });
    public virtual Material defaultMaterial => defaultGraphicMaterial;
    public virtual Color color { get => m_Color; set => m_Color = value; }
    /// <summary>The material set on it, else the default UI material.</summary>
    public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set => m_Material = value; }
    public RectTransform rectTransform => (RectTransform)transform;
}

public abstract class MaskableGraphic : Graphic { }

public class Text : MaskableGraphic
{
    [SerializeField] internal string m_Text = "";
    public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
}

public class Image : MaskableGraphic
{
    [SerializeField] internal Sprite m_Sprite;
    [SerializeField] internal float m_FillAmount = 1;
    public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
}

public class Selectable : UIBehaviour
{
    [SerializeField] internal bool m_Interactable = true;
    [SerializeField] internal Graphic m_TargetGraphic;
    public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
    /// <summary>
    /// Only the object's own flag counts in this stub; Unity's IsInteractable also returns false
    /// when an enclosing CanvasGroup blocks interaction.
    /// </summary>
    public virtual bool IsInteractable() => m_Interactable;
}

public class Button : Selectable, IPointerClickHandler
{
    public class ButtonClickedEvent : UnityEvent { }
    [SerializeField] internal ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
    public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

    /// <summary>Invokes onClick when active, enabled and interactable.</summary>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // The eventData argument is ignored here, so any pointer button clicks the button; Unity's
        // Button responds only to the left button.
        if (IsActive() && IsInteractable()) m_OnClick.Invoke();
    }
}

public class Toggle : Selectable, IPointerClickHandler
{
    public class ToggleEvent : UnityEvent<bool> { }
    [SerializeField] internal bool m_IsOn = true;
    public ToggleEvent onValueChanged = new ToggleEvent();
    /// <summary>Setting a different value raises onValueChanged.</summary>
    public bool isOn
    {
        get => m_IsOn;
        set
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            onValueChanged.Invoke(value);
        }
    }
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        // As with Button, any pointer button toggles in this stub; Unity's Toggle ignores clicks
        // that are not from the left button.
        if (IsActive() && IsInteractable()) isOn = !isOn;
    }
}

public class Slider : Selectable
{
    public class SliderEvent : UnityEvent<float> { }
    [SerializeField] internal float m_Value;
    public SliderEvent onValueChanged = new SliderEvent();
    /// <summary>Clamped to 0..1; a change raises onValueChanged.</summary>
    public float value
    {
        get => m_Value;
        set
        {
            // The range is fixed at 0 to 1 in this stub; Unity clamps to minValue..maxValue, which
            // default to 0 and 1, and rounds when wholeNumbers is set.
            float v = Mathf.Clamp01(value);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }
}

public class Dropdown : Selectable
{
    [Serializable]
    public class OptionData
    {
        public string text;
        public OptionData(string text) { this.text = text; }
    }
    public class DropdownEvent : UnityEvent<int> { }
    [SerializeField] internal List<OptionData> m_Options = new List<OptionData>();
    [SerializeField] internal int m_Value;
    [SerializeField] internal Text m_CaptionText;
    public DropdownEvent onValueChanged = new DropdownEvent();

    public List<OptionData> options { get => m_Options; set { m_Options = value; RefreshShownValue(); } }
    public Text captionText { get => m_CaptionText; set { m_CaptionText = value; RefreshShownValue(); } }
    /// <summary>Clamped to the options; a change raises onValueChanged.</summary>
    public int value
    {
        get => m_Value;
        set
        {
            int v = Mathf.Clamp(value, 0, Math.Max(0, m_Options.Count - 1));
            if (v == m_Value) return;
            m_Value = v;
            RefreshShownValue();
            onValueChanged.Invoke(v);
        }
    }
    /// <summary>Shows the chosen option's text in the caption.</summary>
    public void RefreshShownValue()
    {
        // A value past the last option shows an empty caption in this stub; Unity clamps the index
        // and shows the last option's text.
        if (m_CaptionText != null) m_CaptionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : "";
    }
}

/// <summary>Lays out its children in the layout pass after LateUpdate, when marked dirty.</summary>
public abstract class LayoutGroup : UIBehaviour
{
    [NonSerialized] readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
    protected List<RectTransform> rectChildren => m_RectChildren;
    public RectTransform rectTransform => (RectTransform)transform;

    /// <summary>Collects the active children.</summary>
    public virtual void CalculateLayoutInputHorizontal()
    {
        // Every active child is collected in this stub; Unity's layout groups also leave out
        // children whose LayoutElement has ignoreLayout set.
        m_RectChildren.Clear();
        foreach (Transform t in transform.m_children)
        {
            if (t.gameObject.activeInHierarchy) m_RectChildren.Add((RectTransform)t);
        }
    }
    public abstract void CalculateLayoutInputVertical();
    public abstract void SetLayoutHorizontal();
    public abstract void SetLayoutVertical();

    protected override void OnEnable()
    {
        base.OnEnable();
        SetDirty();
    }
    protected virtual void OnTransformChildrenChanged() { SetDirty(); }
    protected void SetDirty()
    {
        if (IsActive() && !Engine.s_dirtyLayouts.Contains(this)) Engine.s_dirtyLayouts.Add(this);
    }
}

/// <summary>Cells of cellSize, row by row from the upper left, as many per row as fit.</summary>
public class GridLayoutGroup : LayoutGroup
{
    [SerializeField] internal Vector2 m_CellSize = new Vector2(100, 100);
    [SerializeField] internal Vector2 m_Spacing;
    public Vector2 cellSize { get => m_CellSize; set { m_CellSize = value; SetDirty(); } }
    public Vector2 spacing { get => m_Spacing; set { m_Spacing = value; SetDirty(); } }

    int columns
    {
        get
        {
            float w = rectTransform.rect.width, step = m_CellSize.x + m_Spacing.x;
            return step <= 0 ? 1 : Math.Max(1, (int)Math.Floor((w + m_Spacing.x + 0.001f) / step));
        }
    }
    public override void CalculateLayoutInputVertical() { }
    public override void SetLayoutHorizontal()
    {
        Rect r = rectTransform.rect;
        int cols = columns;
        for (int i = 0; i < rectChildren.Count; i++)
        {
            RectTransform c = rectChildren[i];
            c.sizeDelta = m_CellSize;
            c.anchoredPosition = new Vector2(r.x + m_CellSize.x / 2 + (i % cols) * (m_CellSize.x + m_Spacing.x), c.anchoredPosition.y);
        }
    }
    public override void SetLayoutVertical()
    {
        Rect r = rectTransform.rect;
        int cols = columns;
        for (int i = 0; i < rectChildren.Count; i++)
        {
            RectTransform c = rectChildren[i];
            c.anchoredPosition = new Vector2(c.anchoredPosition.x, r.y + r.height - m_CellSize.y / 2 - (i / cols) * (m_CellSize.y + m_Spacing.y));
        }
    }
}
