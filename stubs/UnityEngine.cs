// Stand-in for the Unity engine, which cannot run here: only the members this project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }
    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }
    public record struct Color(float r, float g, float b, float a);
    public enum TextureFormat
    {
        RGBA32,
        BGRA32
    }
    public record Object
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which destroys the object.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }
    }
    public record Texture2D(int width, int height, TextureFormat format, bool mipChain) : Object
    {
        public void LoadRawTextureData(byte[] data)
        {
        }
        public void Apply()
        {
        }
    }
}

namespace UnityEngine.UIElements
{
    public delegate void EventCallback<in TEventType>(TEventType evt);
    public class EventBase;
    public class GeometryChangedEvent : EventBase;
    public class MouseDownEvent : EventBase;
    public class MouseUpEvent : EventBase;
    public class MouseMoveEvent : EventBase
    {
        public Vector2 localMousePosition { get; set; }
    }
    public class Style
    {
        public Color color;
        public Color backgroundColor;
        public Texture2D backgroundImage;
    }
    public class VisualElement
    {
        readonly Dictionary<Type, Delegate> _callbacks = new();
        public Style style { get; } = new();
        public Style resolvedStyle => style;
        public Rect layout
        {
            get;
            // Unity's layout has no setter; this stub stores the rect and sends
            // GeometryChangedEvent at once.
            set
            {
                field = value;
                SendEvent(new GeometryChangedEvent());
            }
        }
        /// <summary>
        /// Keeps one callback per event type, replacing the last; Unity keeps every registered one.
        /// </summary>
        public void RegisterCallback<T>(EventCallback<T> callback) where T : EventBase => _callbacks[typeof(T)] = callback;
        public void SendEvent(EventBase evt) => _callbacks.GetValueOrDefault(evt.GetType())?.DynamicInvoke(evt);
        public class UxmlTraits;
    }
    public class UxmlFactory<TCreatedType, TTraits> where TCreatedType : VisualElement, new()
    {
        public TCreatedType Create() => new();
    }
}
