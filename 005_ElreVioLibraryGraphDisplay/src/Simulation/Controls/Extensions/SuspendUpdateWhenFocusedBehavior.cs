/*
 * Mirrors the text box's keyboard focus into the IsFocused dependency property. The property binds
 * two-way by default, so a binding pushes the focus state to its source without stating a mode. It
 * is registered as a normal property on the behavior, not attached, so it is bound on the behavior
 * element itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    public class SuspendUpdateWhenFocusedBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty IsFocusedProperty = DependencyProperty.Register(nameof(IsFocused),
            typeof(bool), typeof(SuspendUpdateWhenFocusedBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GotFocus += OnTextBoxGotFocus;
            AssociatedObject.LostFocus += OnTextBoxLostFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.GotFocus -= OnTextBoxGotFocus;
            AssociatedObject.LostFocus -= OnTextBoxLostFocus;
        }

        public bool IsFocused { get => (bool)GetValue(IsFocusedProperty); set { SetValue(IsFocusedProperty, value); } }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            IsFocused = false;
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            IsFocused = true;
        }
    }
}
