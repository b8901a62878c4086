using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;
using ElreVio.LibraryGraphDisplay.WpfExtensions;

namespace ElreVio.LibraryGraphDisplay.Controls.Adorners
{
    /// <summary>
    /// Handles on a selected control that resize it; letting one go ends the manipulation on the canvas.
    /// </summary>
    public abstract class ThumbsAdorner : Adorner
    {
        private readonly VisualCollection _visuals;
        private readonly List<Thumb> _thumbs = new List<Thumb>();

        protected ThumbsAdorner(UIElement element, params (HorizontalAlignment H, VerticalAlignment V)[] positions) : base(element)
        {
            // The thumbs are this adorner's visual children, reached through VisualChildrenCount
            // and GetVisualChild. Without those overrides they are neither drawn nor hit.
            _visuals = new VisualCollection(this);
            foreach (var (h, v) in positions)
            {
                var thumb = new Thumb { Width = 7, Height = 7, HorizontalAlignment = h, VerticalAlignment = v, Cursor = Cursors.SizeAll };
                // h and v are captured per thumb, so each handle resizes from its own side.
                thumb.DragDelta += (s, e) =>
                {
                    if ((AdornedElement as FrameworkElement)?.DataContext is VisualControlViewModel vm)
                        Resize(vm, h, v, e.HorizontalChange, e.VerticalChange);
                };
                // Only the end of a drag completes the manipulation. Nothing is completed when the
                // element has no DesignCanvas above it.
                thumb.DragCompleted += (s, e) => AdornedElement.FindVisualParent<DesignCanvas>()?.CompleteManipulation();
                _thumbs.Add(thumb);
                _visuals.Add(thumb);
            }
        }

        protected override int VisualChildrenCount => _visuals.Count;

        protected override Visual GetVisualChild(int index) => _visuals[index];

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (var t in _thumbs)
            {
                // Each thumb is centred on the element's edge or side. Example: a 100-wide element
                // puts a Left thumb at -3.5, a Right one at 96.5 and a centred one at 46.5.
                var x = t.HorizontalAlignment == HorizontalAlignment.Left ? -t.Width / 2
                    : t.HorizontalAlignment == HorizontalAlignment.Right ? finalSize.Width - t.Width / 2 : (finalSize.Width - t.Width) / 2;
                var y = t.VerticalAlignment == VerticalAlignment.Top ? -t.Height / 2
                    : t.VerticalAlignment == VerticalAlignment.Bottom ? finalSize.Height - t.Height / 2 : (finalSize.Height - t.Height) / 2;
                t.Arrange(new Rect(x, y, t.Width, t.Height));
            }

            return finalSize;
        }

        protected abstract void Resize(VisualControlViewModel control, HorizontalAlignment h, VerticalAlignment v, double dx, double dy);
    }

    /// <summary>
    /// Resizes from each corner.
    /// </summary>
    public class ResizingAdorner : ThumbsAdorner
    {
        public ResizingAdorner(UIElement element) : base(element, (HorizontalAlignment.Left, VerticalAlignment.Top), (HorizontalAlignment.Right, VerticalAlignment.Top),
            (HorizontalAlignment.Left, VerticalAlignment.Bottom), (HorizontalAlignment.Right, VerticalAlignment.Bottom))
        {
        }

        protected override void Resize(VisualControlViewModel c, HorizontalAlignment h, VerticalAlignment v, double dx, double dy)
        {
            // A left or top handle moves that edge, so the opposite edge stays put. Example: X 10,
            // width 50, dx 5 gives X 15 and width 45.
            var left = h == HorizontalAlignment.Left;
            var top = v == VerticalAlignment.Top;
            c.Resize(left ? c.CoordinateX + dx : c.CoordinateX, top ? c.CoordinateY + dy : c.CoordinateY,
                left ? c.Width - dx : c.Width + dx, top ? c.Height - dy : c.Height + dy);
        }
    }

    /// <summary>
    /// Resizes from the lower right corner, keeping the width and height equal.
    /// </summary>
    public class UniformResizingAdorner : ThumbsAdorner
    {
        public UniformResizingAdorner(UIElement element) : base(element, (HorizontalAlignment.Right, VerticalAlignment.Bottom))
        {
        }

        protected override void Resize(VisualControlViewModel c, HorizontalAlignment h, VerticalAlignment v, double dx, double dy)
        {
            // The larger of the dragged width and height wins, and the handle's side is ignored.
            // Example: 40x30 dragged by 5 and 2 becomes 45x45.
            var size = System.Math.Max(c.Width + dx, c.Height + dy);
            c.Resize(c.CoordinateX, c.CoordinateY, size, size);
        }
    }

    /// <summary>
    /// Resizes the width only, from the left or the right side.
    /// </summary>
    public class WidthResizingOnlyAdorner : ThumbsAdorner
    {
        public WidthResizingOnlyAdorner(UIElement element) : base(element, (HorizontalAlignment.Left, VerticalAlignment.Center), (HorizontalAlignment.Right, VerticalAlignment.Center))
        {
        }

        protected override void Resize(VisualControlViewModel c, HorizontalAlignment h, VerticalAlignment v, double dx, double dy)
        {
            // The width is clamped at 0 before the cast, so a negative width never wraps round as
            // a uint.
            if (h == HorizontalAlignment.Left)
                c.ResizeWidth(c.CoordinateX + dx, (uint)System.Math.Max(0, c.Width - dx));
            else
                c.ResizeWidth(c.CoordinateX, (uint)System.Math.Max(0, c.Width + dx));
        }
    }
}
