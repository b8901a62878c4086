/*
 * Rewrites string values for the current culture by replacing every '.' with its decimal
 * separator, so "1.5" becomes "1,5" where that separator is a comma; other values pass through
 * unchanged.
 */
using System.Globalization;

namespace ElreVio.Visualization.Serialization
{
	public class LegacyFloatPropertyDeserializationValueConverter : PropertyDeserializationValueConverter
	{
		public override object Convert(object value)
		{
			if (!(value is string text))
			{
				return value;
			}
			return text.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		}
	}
}
