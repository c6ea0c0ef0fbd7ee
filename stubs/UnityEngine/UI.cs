// Stand-in for the Unity engine (not Unity's code): the UI controls and pointer events that src/ uses.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        /// <summary>
        /// Always clamps to 0..1; Unity clamps to the slider's minValue and maxValue instead.
        /// </summary>
        public float value { get => current; set => current = Math.Clamp(value, 0, 1); }
    }

    public class Image : Component
    {
        float fill = 1;
        public Color color;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Toggle : Component
    {
        public bool isOn = true;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
