/*
 * Provides three WPF binding converters that turn a bound value into a Visibility. Two test for
 * null in opposite directions, and one hides the target when the value is the boolean true. All
 * are one-way: ConvertBack throws NotImplementedException, so bindings that use them must not
 * write back to the source.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace ElreVio.LibraryGraphDisplay.Tools
{
    public class NullVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class NullVisibilityReverseConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class BoolVisibilityReverseConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a boxed true leaves the element visible, including false, null
            // or a non-bool value; for example, the string "true" yields Visible.
            if (value is bool boolValue && boolValue == true)
                return Visibility.Collapsed;
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
