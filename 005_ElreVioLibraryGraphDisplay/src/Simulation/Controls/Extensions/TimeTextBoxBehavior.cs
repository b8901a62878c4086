/*
 * Restricts input to digits and refills an emptied box with "00", so the field never stays blank.
 * MaxValue is read from the behavior itself and defaults to 0, which allows only 0 or 00 until it
 * is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    /// <summary>
    /// Two-digit numeric text box behavior, using MaxValue for validation
    /// </summary>
    internal class TimeTextBoxBehavior : MaskedTextBoxBehavior
    {
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.RegisterAttached($"MaxValue", typeof(int), typeof(TimeTextBoxBehavior), new PropertyMetadata(0));

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.TextChanged += OnTextChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= OnTextChanged;
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (AssociatedObject.Text.Length == 0)
            {
                // Writing "00" raises TextChanged again, but the length is then 2, so this does
                // not loop.
                AssociatedObject.SetValue(TextBox.TextProperty, "00");
            }
        }

        public static int GetMaxValue(DependencyObject obj)
        {
            return (int)obj.GetValue(MaxValueProperty);
        }

        public static void SetMaxValue(DependencyObject obj, int value)
        {
            obj.SetValue(MaxValueProperty, value);
        }

        protected override bool IsValid(string input)
        {
            // With MaxValue 59, "7" and "59" pass, "60" fails on value and "123" fails on length.
            return !input.StartsWith("-") && input.Length <= 2 && uint.TryParse(input, out uint value) && value <= GetMaxValue(this);
        }
    }
}
