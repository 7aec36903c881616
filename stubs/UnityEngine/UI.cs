/*
 * Stand-in for Unity's UI packages (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
 * the called members only. Nothing is drawn: a graphic keeps its color, sprite or text, and a
 * button's Click() is the tap the example start feeds in, invoking onClick's listeners.
 */
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void RemoveListener(UnityAction call) { _listeners.Remove(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        public void Invoke() { foreach (var listener in _listeners.ToArray()) listener(); }

        /// <summary>Whether one of the listeners is the named method of that object.</summary>
        public bool Calls(object target, string method) { return _listeners.Exists(l => l.Target == target && l.Method.Name == method); }

        /// <summary>A copied object gets its own event with the same listeners.</summary>
        internal UnityEvent Copy()
        {
            var copy = (UnityEvent) System.Activator.CreateInstance(GetType());
            copy._listeners.AddRange(_listeners);
            return copy;
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        public void RemoveAllListeners() { _listeners.Clear(); }
        public void Invoke(T0 arg0) { foreach (var listener in _listeners.ToArray()) listener(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    /// <summary>What the pointer is over; the start names the object it taps.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }

        /// <summary>
        /// Unlike Unity, which sends deselect and select events to the old and new objects, this
        /// stub only stores the object and ignores the event data.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public RectTransform rectTransform => (RectTransform) transform;

        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; }
        public int fontSize { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        public Transition transition { get; set; } = Transition.ColorTint;
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }

        /// <summary>The next selectable below this one: the next sibling that has one.</summary>
        public Selectable FindSelectableOnDown()
        {
            // Unity finds the selectable below from the navigation settings and on-screen
            // positions; this stub takes the next later sibling under the same parent that has a
            // Selectable, and gives null without a parent.
            var parent = transform.parent;
            if (parent == null)
                return null;
            for (var i = transform.GetSiblingIndex() + 1; i < parent.childCount; i++)
            {
                var next = parent.GetChild(i).GetComponent<Selectable>();
                if (next != null)
                    return next;
            }
            return null;
        }

        public void Select() { EventSystem.current?.SetSelectedGameObject(gameObject, null); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A tap on the button: nothing happens while it is disabled, not interactable or hidden.</summary>
        public void Click()
        {
            if (interactable && isActiveAndEnabled)
                onClick.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData) { Click(); }
    }

    public class Slider : Selectable
    {
        /// <summary>
        /// Unity clamps the value to the slider's range and raises onValueChanged; this stub stores
        /// any number and raises nothing.
        /// </summary>
        public float value { get; set; }
    }

    public class InputField : Selectable, IPointerClickHandler
    {
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        /// <summary>Typing into the field: the text changes and onValueChanged is told.</summary>
        public string text
        {
            get => _text;
            // Unlike Unity, which returns early when the text is unchanged, this stub tells
            // onValueChanged on every assignment.
            set { _text = value ?? ""; onValueChanged.Invoke(_text); }
        }

        public void OnPointerClick(PointerEventData eventData) { Select(); }
    }

    public class ScrollRect : UIBehaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public class LayoutGroup : UIBehaviour { }
    public class VerticalLayoutGroup : LayoutGroup { }
    public class HorizontalLayoutGroup : LayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { }
    public class ContentSizeFitter : UIBehaviour { }
}
