/*
 * Scales a ScalableCanvas so it fits inside a chosen parent element. The parent is read from the
 * attached Parent property on the behavior itself when it attaches, and without one the behavior
 * does nothing. The parent's Loaded and SizeChanged events both recompute Scale from the parent's
 * size, and detaching unhooks both.
 */
using System;
using System.Windows;
using ElreVio.LibraryGraphDisplay.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class ScaleCanvasToContainerSizeBehavior : Behavior<ScalableCanvas>
    {
        private FrameworkElement _parent;

        public static readonly DependencyProperty ParentProperty =
            DependencyProperty.RegisterAttached("Parent", typeof(FrameworkElement), typeof(ScaleCanvasToContainerSizeBehavior), new PropertyMetadata(null));

        public static FrameworkElement GetParent(DependencyObject obj)
        {
            return (FrameworkElement)obj.GetValue(ParentProperty);
        }

        public static void SetParent(DependencyObject obj, FrameworkElement value)
        {
            obj.SetValue(ParentProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Reads the value from the behavior instance, so the property has to be set on the
            // behavior and not on the canvas.
            _parent = GetParent(this);
            if (_parent == null)
                return;

            _parent.SizeChanged += OnParentSizeChanged;
            _parent.Loaded += OnParentLoaded;
        }

        void OnParentLoaded(object sender, RoutedEventArgs e)
        {
            // Handles the first layout by using the parent's rendered size.
            SetScaleByParentSize(_parent.RenderSize);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (_parent == null)
                return;

            _parent.SizeChanged -= OnParentSizeChanged;
            _parent.Loaded -= OnParentLoaded;
        }

        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var parentSize = e.NewSize;
            SetScaleByParentSize(parentSize);
        }

        private void SetScaleByParentSize(Size parentSize)
        {
            // Leaves 10 units of margin per axis and takes the smaller ratio so the whole canvas
            // fits. A 410 by 310 parent around a 1000 by 600 canvas gives ratios of 0.4 and 0.5,
            // so Scale becomes 0.4.
            var widthRatio = (parentSize.Width - 10) / AssociatedObject.ActualWidth;
            var heightRatio = (parentSize.Height - 10) / AssociatedObject.ActualHeight;
            AssociatedObject.Scale = Math.Min(widthRatio, heightRatio);
        }
    }
}
