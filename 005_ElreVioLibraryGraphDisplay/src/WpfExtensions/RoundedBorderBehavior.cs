/*
 * Keeps a Border's corners fully rounded. Every size change sets the corner radius to half the
 * shorter side, so a 40 by 120 border gets radius 20 with semicircular short ends, and a square
 * border becomes a circle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class RoundedBorderBehavior : Behavior<Border>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.SizeChanged += OnAssociatedObjectSizeChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.SizeChanged -= OnAssociatedObjectSizeChanged;
        }

        void OnAssociatedObjectSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var b = AssociatedObject;
            b.CornerRadius = new CornerRadius(Math.Min(b.ActualHeight, b.ActualWidth) / 2);
        }
    }
}
