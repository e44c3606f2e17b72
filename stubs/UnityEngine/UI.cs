// Stand-in for the Unity engine's UI and events: the controls hold their state and call their
// listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events are plain delegate lists, invoked over a copy, and the controls only keep their
    /// values and fire these events when a value changes.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 theArgument);

    public class UnityEvent
    {
        readonly List<UnityAction> itsListeners = new List<UnityAction>();

        public void AddListener(UnityAction theListener) => itsListeners.Add(theListener);

        public void Invoke() => Array.ForEach(itsListeners.ToArray(), theListener => theListener());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> theListener) => itsListeners.Add(theListener);

        public void Invoke(T0 theArgument) => Array.ForEach(itsListeners.ToArray(), theListener => theListener(theArgument));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;

        public Image image => targetGraphic as Image;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public Graphic graphic;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool itsIsOn;

        public bool isOn
        {
            get { return itsIsOn; }
            // Leaves graphic as it is here, while Unity fades it in or out to show the state.
            set
            {
                if (itsIsOn != value)
                {
                    itsIsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public void SetIsOnWithoutNotify(bool theValue)
        {
            itsIsOn = theValue;
        }
    }

    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float itsValue;

        public float value
        {
            get { return itsValue; }
            set
            {
                float theOld = itsValue;
                SetValueWithoutNotify(value);
                if (itsValue != theOld)
                {
                    onValueChanged.Invoke(itsValue);
                }
            }
        }

        // Kept between minValue and maxValue, and whole when wholeNumbers is set.
        public void SetValueWithoutNotify(float theValue)
        {
            theValue = Mathf.Clamp(theValue, minValue, maxValue);
            itsValue = wholeNumbers ? Mathf.RoundToInt(theValue) : theValue;
        }
    }
}
