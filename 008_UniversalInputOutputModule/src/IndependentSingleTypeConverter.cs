/*
 * Parses single-precision values the same way whatever culture the caller passes, so either a
 * comma or a dot works as the decimal separator.
 */
using System.ComponentModel;
using System.Globalization;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// При необходимости конвертировать нещитывается культура
    /// </summary>
    internal sealed class IndependentSingleTypeConverter : SingleConverter
    {
        public override object
            ConvertFrom(ITypeDescriptorContext context,
                CultureInfo culture,
                object value)
        {
            // "3,14" becomes "3.14" and parses as 3.14 under the invariant culture; a null value
            // is forwarded as null.
            var invariantText = value != null ? value.ToString().Replace(',', '.') : null;
            return base.ConvertFrom(context,
                CultureInfo.InvariantCulture,
                invariantText);
        }
    }
}
