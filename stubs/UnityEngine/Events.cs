// Stand-in for Unity's events (UnityEngine.Events) and event system (UnityEngine.EventSystems):
// UnityEvent keeps its listeners and invokes them; EventTrigger entries and pointer handlers are
// fired by the host when the user clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> listeners = new List<Delegate>();
        public void RemoveAllListeners() { listeners.Clear(); }
        /// <summary>
        /// Always returns 0 in this stub, unlike Unity, which counts the listeners saved with the
        /// event in the Inspector.
        /// </summary>
        public int GetPersistentEventCount() { return 0; }
        /// <summary>How many listeners the code added (the host tells clickable objects by it).</summary>
        public int ListenerCount { get { return listeners.Count; } }
        protected void Fire(params object[] args)
        {
            foreach (Delegate d in listeners.ToArray()) d.DynamicInvoke(args);
        }
    }
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void RemoveListener(UnityAction a) { listeners.Remove(a); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray().Cast<UnityAction>()) a(); }
    }
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) { listeners.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { listeners.Remove(a); }
        public void Invoke(T0 v) { foreach (UnityAction<T0> a in listeners.ToArray().Cast<UnityAction<T0>>()) a(v); }
    }
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> a) { listeners.Add(a); }
        public void RemoveListener(UnityAction<T0, T1> a) { listeners.Remove(a); }
        public void Invoke(T0 v, T1 w) { foreach (UnityAction<T0, T1> a in listeners.ToArray().Cast<UnityAction<T0, T1>>()) a(v, w); }
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        public GameObject selectedObject { get; set; }
        public void Use() { used = true; }
        public bool used { get; private set; }
    }
    public enum PointerButton { Left, Right, Middle }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerDrag { get; set; }
        public int clickCount { get; set; } = 1;
        public PointerButton button { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData e); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        void Awake() { if (current == null) current = this; }
        void OnDestroy() { if (current == this) current = null; }
        public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; }
        /// <summary>
        /// Always false in this stub and ignores the pointer, unlike Unity, which reports whether
        /// the pointer is over an object of the event system.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }
        /// <summary>
        /// Same fixed false as the overload above; the pointer id is ignored.
        /// </summary>
        public bool IsPointerOverGameObject(int id) { return false; }
    }
    public class StandaloneInputModule : UIBehaviour { }
    public class BaseInputModule : UIBehaviour { }

    public enum EventTriggerType
    {
        PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6,
        Scroll = 7, UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12,
        BeginDrag = 13, EndDrag = 14, Submit = 15, Cancel = 16
    }
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler,
        IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers { get; set; } = new List<Entry>();
        void Fire(EventTriggerType t, BaseEventData e)
        {
            foreach (Entry x in triggers.ToArray()) if (x.eventID == t) x.callback.Invoke(e);
        }
        public virtual void OnPointerClick(PointerEventData e) { Fire(EventTriggerType.PointerClick, e); }
        public virtual void OnPointerDown(PointerEventData e) { Fire(EventTriggerType.PointerDown, e); }
        public virtual void OnPointerUp(PointerEventData e) { Fire(EventTriggerType.PointerUp, e); }
        public virtual void OnPointerEnter(PointerEventData e) { Fire(EventTriggerType.PointerEnter, e); }
        public virtual void OnPointerExit(PointerEventData e) { Fire(EventTriggerType.PointerExit, e); }
        public virtual void OnBeginDrag(PointerEventData e) { Fire(EventTriggerType.BeginDrag, e); }
        public virtual void OnDrag(PointerEventData e) { Fire(EventTriggerType.Drag, e); }
        public virtual void OnEndDrag(PointerEventData e) { Fire(EventTriggerType.EndDrag, e); }
        public virtual void OnDrop(PointerEventData e) { Fire(EventTriggerType.Drop, e); }
    }
}
