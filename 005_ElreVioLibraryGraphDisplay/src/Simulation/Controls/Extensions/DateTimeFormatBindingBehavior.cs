/*
 * Rewrites the Text binding of a DatePickerTextBox once it is loaded, so dates appear in the
 * format chosen by the DateTimeStyle attached property. The replacement copies only Path, Mode and
 * RelativeSource from the existing binding and adds a StringFormat from ToDateFormat; converters,
 * sources, element names and update triggers are not carried over.
 */
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class DateTimeFormatBindingBehavior : System.Windows.Interactivity.Behavior<DatePickerTextBox>
    {
        public static readonly DependencyProperty DateTimeStyleProperty = DependencyProperty.RegisterAttached($"DateTimeStyle", typeof(DateTimeExtendedStyle), typeof(DateTimeFormatBindingBehavior), new PropertyMetadata(DateTimeExtendedStyle.DayMonthYear));

        public static DateTimeExtendedStyle GetDateTimeStyle(DependencyObject obj)
        {
            return (DateTimeExtendedStyle)obj.GetValue(DateTimeStyleProperty);
        }

        public static void SetDateTimeStyle(DependencyObject obj, DateTimeExtendedStyle value)
        {
            obj.SetValue(DateTimeStyleProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            this.AssociatedObject.Loaded += OnLoaded;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.Loaded -= OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Expects a plain Binding on Text when Loaded fires; GetBinding returns null
            // otherwise, and the property reads below depend on it.
            var existingBinding = BindingOperations.GetBinding(this.AssociatedObject, TextBox.TextProperty);
            // The style is read from the text box, not the behavior, so the attached property must
            // be set on the DatePickerTextBox; without it DayMonthYear applies.
            var newBinding = new Binding
            {
                Path = existingBinding.Path,
                Mode = existingBinding.Mode,
                RelativeSource = existingBinding.RelativeSource,
                StringFormat = GetDateTimeStyle(this.AssociatedObject).ToDateFormat()
            };

            BindingOperations.SetBinding(this.AssociatedObject, TextBox.TextProperty, newBinding);
        }
    }
}
