/*
 * On each focus, removes every invariant decimal separator "." from the text, so a fixed-point
 * display like "12.34" becomes the raw digits "1234" for editing. Text that uses "," is left
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IntegerAsFixedPointInputRemovesSeparatorBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GotFocus += OnTextBoxGotFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.GotFocus -= OnTextBoxGotFocus;
        }

        private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            AssociatedObject.Text = AssociatedObject.Text.Replace(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, "");
        }
    }
}
