/*
 * Inverts a boolean in both binding directions; any non-boolean value, including null, becomes
 * false rather than true.
 */
namespace ElreVio.LibraryGraphDisplay.WpfExtensions;

using System;
using System.Windows.Data;

public class BooleanInvertConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return value is bool b ? !b : false;
    }
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        return value is bool b ? !b : false;
    }
}
