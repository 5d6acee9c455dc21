// Stand-in for the Unity engine's UI (UnityEngine.UI) and events, not the engine itself: each
// widget keeps what a player would see of it; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> calls = new List<Action<T0>>();
        public void AddListener(Action<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) => calls.ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        /// <summary>A change is passed on to the listeners, as the scene wires them.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
