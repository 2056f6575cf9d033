// Stand-in for the Unity engine: its UI, events and event-system parts (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems). Nothing is drawn; the components keep their state.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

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
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        [SerializeField] Image targetImage;

        /// <summary>The Image it tints; by default the one on its own object.</summary>
        public Image image
        {
            get { return targetImage ? targetImage : GetComponent<Image>(); }
            set { targetImage = value; }
        }
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }

    /// <summary>What is typed, or set, also shows in its textComponent.</summary>
    public class InputField : Selectable
    {
        public Text textComponent;
        [SerializeField] string typed = "";

        public string text
        {
            get { return typed; }
            set
            {
                typed = value ?? "";
                if (textComponent) textComponent.text = typed;
            }
        }
    }
}
