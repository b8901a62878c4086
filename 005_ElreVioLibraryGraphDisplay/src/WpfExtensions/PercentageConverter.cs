/*
 * Converts a fraction to a whole-number percentage string and back. For example, 0.256 becomes
 * "26%" through F0 rounding, and "50%" becomes 0.5.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class PercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, empty and unconvertible input all display as "100%".
            if (value == null || value.Equals(""))
                return "100%";

            try
            {
                float result = System.Convert.ToSingle(value) * 100;
                return $"{result:F0}%";
            }catch(Exception)
            {
                return "100%";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (float.TryParse(value.ToString().TrimEnd(new[] { '%' }), out float result))
                return result / 100;

            // Text that still fails to parse after trailing % signs are trimmed yields 0.
            return 0f;
        }
    }
}
