// Stand-in for Unity's UI, events and event system: the widgets keep what the scripts set; a button's onClick runs its listeners.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; set; } = new EventSystem();
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1;
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        // A copy starts with no listeners added at run time.
        internal override void Copied()
        {
            base.Copied();
            onClick = new ButtonClickedEvent();
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Slider : Selectable
    {
        float current;
        /// <summary>
        /// Changing minValue or maxValue leaves value as it is in this stub, while Unity's slider
        /// clamps the value again into the new range.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class ScrollRect : MonoBehaviour { }
}
