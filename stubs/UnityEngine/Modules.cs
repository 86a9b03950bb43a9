// Stands in for Unity's engine modules that src/ calls: events, UI, event system, scene management,
// audio mixer, render volumes and TextMeshPro labels. Not Unity's code.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call) => _calls += call;
        public void Invoke() => _calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private UnityAction<T0> _calls;

        public void AddListener(UnityAction<T0> call) => _calls += call;
        public void Invoke(T0 arg0) => _calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    /// <summary>A check box; a change of isOn raises onValueChanged.</summary>
    public class Toggle : Component
    {
        private bool _is_on;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => _is_on;
            set
            {
                if (_is_on != value)
                {
                    _is_on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>A slider; value is clamped to its range and a change raises onValueChanged.</summary>
    public class Slider : Component
    {
        private float _value;
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => _value;
            set
            {
                var clamped = Math.Clamp(value, minValue, maxValue);
                if (_value != clamped)
                {
                    _value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Keeps the selected object and tells the handlers on the old and the new one.</summary>
    public class EventSystem : MonoBehaviour
    {
        public GameObject firstSelectedGameObject;
        private bool _updated;

        public GameObject currentSelectedGameObject { get; private set; }

        private void Update()
        {
            if (!_updated && currentSelectedGameObject == null && firstSelectedGameObject)
            {
                SetSelectedGameObject(firstSelectedGameObject);
            }
            _updated = true;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == currentSelectedGameObject)
            {
                return;
            }
            var data = new BaseEventData();
            var previous = currentSelectedGameObject;
            currentSelectedGameObject = selected;
            // Here the handlers on every component are called, including disabled behaviours and
            // those on an inactive object. Unity sends select and deselect only to active and
            // enabled behaviours.
            previous?._components.OfType<IDeselectHandler>().ToList().ForEach(handler => handler.OnDeselect(data));
            selected?._components.OfType<ISelectHandler>().ToList().ForEach(handler => handler.OnSelect(data));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine._requested_scene = sceneName;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer whose exposed parameters are kept and readable.</summary>
    public class AudioMixer : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, float> _values = new System.Collections.Generic.Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned. In Unity, SetFloat and GetFloat return false
        /// for a parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => _values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Component
    {
        public float weight = 1f;
    }
}

namespace TMPro
{
    /// <summary>A UI label.</summary>
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;

        public void SetText(string text) => this.text = text;
    }
}
