// Stand-in for Unity UI (UnityEngine.UI, .Events, .EventSystems, Canvas, CanvasGroup): components that hold state; no layout or drawing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        // Persistent calls (wired as in the inspector): a method by name on a component.
        internal List<(Component, string)> calls = new List<(Component, string)>();

        internal abstract UnityEventBase Clone(Dictionary<Object, Object> map);

        protected void InvokePersistent()
        {
            foreach ((Component c, string m) in calls.ToArray())
                if (c)
                    c.Send(m);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction a in listeners.ToArray())
                a();
        }

        // A copy for Instantiate: persistent calls follow the copied objects; listeners added by code are not copied.
        internal override UnityEventBase Clone(Dictionary<Object, Object> map)
        {
            UnityEvent e = (UnityEvent)MemberwiseClone();
            e.listeners = new List<UnityAction>();
            e.calls = calls.ConvertAll(c => (map.TryGetValue(c.Item1, out Object o) ? (Component)o : c.Item1, c.Item2));
            return e;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.UI.Extensions
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        // Placeholder sprites have no pixel size, so the size stays as it is.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;

        // The Image the button draws with: its target graphic, by default the one on its object.
        public Image image
        {
            get
            {
                if (targetGraphic == null)
                    targetGraphic = GetComponent<Graphic>();
                return targetGraphic as Image;
            }
            set { targetGraphic = value; }
        }

        // False also when a CanvasGroup above it is not interactable.
        public bool IsInteractable()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable)
                    return false;
            }
            return interactable;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float _value;
        public float minValue = 0f;
        public float maxValue = 1f;

        public float value
        {
            get { return _value; }
            set { _value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        public float preferredHeight = -1f;
    }
}
