/*
 * Lets the user draw freehand strokes with the mouse on a UI Toolkit element, rendering them with
 * SkiaSharp. Mouse events record points into a single list, where a default (0,0) entry marks the
 * end of a stroke. Each change replays the whole list onto a Skia surface, which is copied into a
 * texture shown as the element's background image. The surface exists only after a geometry change
 * with a usable size, so drawing and export return nothing before then.
 */
using ElvaTro.Extensions.SkiaSharp;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

namespace ElvaTro.UX
{
    public class SkiaPainter:VisualElement
    {
        bool _isPainting;
        SKImageInfo _info;
        SKCanvas _canvas;
        SKSurface _surface;
        /// <summary>
        /// All strokes in order, with default entries separating them.
        /// </summary>
        readonly List<Vector2> _points = new();
        Optional<SKColor> _backgroundColor = new();
        readonly SKPaint _linePaint = new()
        {
            Style = SKPaintStyle.Stroke,
            Color = SKColors.Black,
            StrokeCap = SKStrokeCap.Round,
            StrokeJoin = SKStrokeJoin.Round,
            StrokeWidth = 8,
            IsAntialias = true
        };
        Rect _rect;
        Texture2D _texture;
        public SkiaPainter()
        {
            RegisterCallback<GeometryChangedEvent>(OnGeometryChanged);
            RegisterCallback<MouseDownEvent>(OnMouseDown);
            RegisterCallback<MouseUpEvent>(OnMouseUp);
            RegisterCallback<MouseMoveEvent>(OnMouseMove);
        }
        public void ClearCanvas()
        {
            _points.Clear();
            Rebuild();
        }    
        void OnMouseMove(MouseMoveEvent evt)
        {
            if (!_isPainting)
            {
                return;
            }
            var point = evt.localMousePosition;
            // Flips y to measure from the bottom edge; with height 200, a mouse y of 50 becomes
            // 150.
            point.y = layout.height - point.y;
            var last=_points.LastOrDefault();
            // Leaving the area ends the stroke with one separator, and never adds a second one in
            // a row.
            if (!_rect.Contains(point))
            {
                if (last == default)
                    return;
                _points.Add(default);
                return;
            }
            // Adds points 10% and 20% of the way toward the cursor, so the line eases after it:
            // last (10,10) and cursor (110,10) add (20,10) and (30,10).
            if (last != default)
            {
                _points.Add(Vector2.Lerp(last, point, 0.1f));
                _points.Add(Vector2.Lerp(last, point, 0.2f));
            }
            else
            {
                _points.Add(point);
            }
            Rebuild();
        }
        void OnMouseUp(MouseUpEvent evt)
        {
            _isPainting = false;
            var last = _points.LastOrDefault();
            // Closes the stroke unless it is already closed or the list is empty.
            if (last != default)
                _points.Add(default);
        }
        void OnMouseDown(MouseDownEvent evt)
        {
            _isPainting = true;
        }
        void OnGeometryChanged(GeometryChangedEvent evt)
        {
            // Skips NaN or sub-16-pixel layouts, keeping the previous surface.
            if (float.IsNaN(layout.width) || layout.width < 16 || float.IsNaN(layout.height) || layout.height < 16)
            {
                return;
            }
            _linePaint.Color = resolvedStyle.color.ToSKColor();
            // The old surface is dropped and a new one sized to the layout is made, then every
            // point is redrawn.
            _surface?.Dispose();
            _canvas?.Dispose();
            _info = new((int)layout.width, (int)layout.height)
            {
                AlphaType = SKAlphaType.Premul
            };
            _surface = SKSurface.Create(_info);
            _canvas = _surface.Canvas;
            _rect = new(0, 0, layout.width, layout.height);
            Rebuild();
        }
        void Rebuild()
        {
            if (_canvas == null)
                return;
            _canvas.Clear(resolvedStyle.backgroundColor.ToSKColor());
            DoubleBuffer<Vector2> doubleBuffer = new();
            _linePaint.StrokeWidth = 4;
            foreach (Vector2 point in _points)
            {
                // A separator resets the buffer so no line bridges two strokes.
                if (point == default)
                {
                    doubleBuffer.Clear();
                    continue;
                }
                if (doubleBuffer.TryGetRelease(out var last))
                {
                    _canvas.DrawLine(last.x, last.y, point.x, point.y, _linePaint);
                }
                doubleBuffer.Release(point);
            }
            // The previous texture is destroyed before being replaced on each redraw.
            Object.Destroy(_texture);
            _texture = _info.ToTexture2D(_surface);
            style.backgroundImage = _texture;
        }
        /// <summary>
        /// Both exports are null until a surface has been created.
        /// </summary>
        public string Base64 => _surface?.GetBase64();
        public byte[] Bytes => _surface?.GetBytes();
        public class UxmlFactory : UxmlFactory<SkiaPainter, UxmlTraits>
        {

        }
    }
}
