/*
 * Turns Shift plus mouse wheel on a ScalableCanvas into horizontal scrolling of its ScrollViewer,
 * and marks the event handled so normal wheel handling is skipped.
 */
namespace ElreVio.LibraryGraphDisplay.WpfExtensions {

    using System.Windows.Input;
    using System.Windows.Interactivity;
    using ElreVio.LibraryGraphDisplay.Controls;

    public class CanvasShiftHorizontalScrollBehavior : Behavior<ScalableCanvas> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.MouseWheel += OnMouseScroll;
        }

        protected override void OnDetaching() {
            base.OnDetaching();
            AssociatedObject.MouseWheel -= OnMouseScroll;
        }


        private void OnMouseScroll(object sender, MouseWheelEventArgs e) {

            // Exact equality means Shift must be the only modifier, so Ctrl+Shift falls through.
            // Wheel up (positive delta, e.g. 120) moves the view left by 120.
            if(Keyboard.Modifiers == ModifierKeys.Shift) {
                var scroll = AssociatedObject.ScrollViewer;
                scroll.ScrollToHorizontalOffset(scroll.HorizontalOffset - e.Delta);
                e.Handled = true;
            }
        }
    }

}
