// Part of the Unity engine stand-in: UnityEngine.EventSystems (plain state: the current selection, pointer data and handler interfaces; IsPointerOverGameObject answers what the host set).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private GameObject m_CurrentSelected;

        // Always exists: a scene's own EventSystem once enabled, otherwise one made on first use.
        public static EventSystem current
        {
            get
            {
                // Unity returns null here instead of creating an object.
                if (s_Current == null)
                {
                    GameObject go = new GameObject("EventSystem");
                    s_Current = go.AddComponent<EventSystem>();
                }
                return s_Current;
            }
            set { s_Current = value; }
        }

        public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

        /// <summary>
        /// Only stores the object, whereas Unity also sends deselect and select events to the old
        /// and new selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { m_CurrentSelected = selected; }
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { m_CurrentSelected = selected; }

        /// <summary>
        /// No raycast is made here, whereas Unity tests the pointer against UI objects.
        /// </summary>
        public bool IsPointerOverGameObject() { return Engine.PointerOverUI; }

        protected virtual void OnEnable() { if (s_Current == null) s_Current = this; }
        protected virtual void OnDisable() { if (s_Current == this) s_Current = null; }
    }

    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        public GameObject selectedObject
        {
            get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
            set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value, this); }
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public RaycastResult pointerPressRaycast { get; set; }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public struct RaycastResult
    {
        private GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } set { m_GameObject = value; } }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
