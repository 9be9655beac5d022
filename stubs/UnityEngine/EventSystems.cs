// Stand-in for the Unity engine (not the project's code): UIBehaviour, the event system and the
// pointer handler interfaces that the host calls.

namespace UnityEngine.EventSystems;

public class UIBehaviour : MonoBehaviour
{
    protected virtual void OnEnable() { }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    public virtual bool IsActive() => isActiveAndEnabled;
}

/// <summary>The scene's event system: current while it is active and enabled.</summary>
public class EventSystem : UIBehaviour
{
    public static EventSystem current { get; set; }
    protected override void OnEnable()
    {
        base.OnEnable();
        if (current == null) current = this;
    }
    protected override void OnDisable()
    {
        if (current == this) current = null;
        base.OnDisable();
    }
    /// <summary>No pointer is ever over a UI object here: the host clicks objects by name.</summary>
    public bool IsPointerOverGameObject() => false;
}

public class PointerEventData
{
    public PointerEventData(EventSystem eventSystem) { }
    public Vector2 position { get; set; }
}

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
