// Stand-in for the Unity engine's UI components (UnityEngine.UI). Nothing is drawn: they hold the
// state the game sets and raise their events as Unity's do.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField]
        Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField]
        bool m_Interactable = true;
        [SerializeField]
        Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>The target graphic as an Image; as in the editor, it defaults to the Image on the same object.</summary>
        public Image image
        {
            get { return (m_TargetGraphic ?? (m_TargetGraphic = GetComponent<Graphic>())) as Image; }
            set { m_TargetGraphic = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>
        /// Nothing in this stub raises onClick; Unity's Button invokes it on a click or submit when
        /// it is active and interactable, but here it runs only when invoked directly, even if
        /// interactable is false.
        /// </summary>
        readonly ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField]
        bool m_IsOn;
        readonly ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        /// <summary>Setting a new value raises onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                m_OnValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        float m_MinValue;
        [SerializeField]
        float m_MaxValue = 1f;
        [SerializeField]
        float m_Value;
        readonly SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        /// <summary>Clamped to the range; a changed value raises onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == clamped)
                    return;
                m_Value = clamped;
                m_OnValueChanged.Invoke(clamped);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField]
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            // This only stores the text, with null kept as empty; Unity's InputField setter also
            // applies its character limit and validation and raises onValueChanged.
            set { m_Text = value ?? ""; }
        }
    }
}
