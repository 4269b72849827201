// Stand-in for Unity's UI package: the interactive widgets. Setting a value fires its
// onValueChanged only when the value changes, as in Unity.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds only the up and down targets, while Unity's Navigation also has a mode and left and
    /// right targets.
    /// </summary>
    public struct Navigation
    {
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        public Navigation navigation { get; set; }

        /// <summary>Makes this the selected object of the current EventSystem.</summary>
        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }
    }

    /// <summary>
    /// Nothing in this stub invokes onClick, while Unity's Button invokes it on a pointer click or
    /// a submit.
    /// </summary>
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool on = true;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string content = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        /// <summary>
        /// The stub never invokes onEndEdit itself, while Unity raises it when editing ends.
        /// </summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public string text
        {
            get { return content; }
            set
            {
                string newText = value ?? "";
                if (content != newText)
                {
                    content = newText;
                    onValueChanged.Invoke(newText);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        private int selected;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>The chosen option, clamped to the options there are.</summary>
        public int value
        {
            get { return selected; }
            set
            {
                int clamped = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (clamped != selected)
                {
                    selected = clamped;
                    onValueChanged.Invoke(selected);
                }
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float current;
        private float min;
        private float max = 1;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        /// <summary>
        /// A plain property here, while in Unity setting wholeNumbers also rounds the current value
        /// and can fire onValueChanged.
        /// </summary>
        public bool wholeNumbers { get; set; }

        public float minValue
        {
            get { return min; }
            set
            {
                min = value;
                Set(current);
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                Set(current);
            }
        }

        public float value
        {
            get { return current; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float clamped = Mathf.Clamp(input, min, max);
            if (wholeNumbers)
            {
                clamped = Mathf.RoundToInt(clamped);
            }
            if (clamped == current)
            {
                return;
            }
            current = clamped;
            onValueChanged.Invoke(current);
        }
    }
}
