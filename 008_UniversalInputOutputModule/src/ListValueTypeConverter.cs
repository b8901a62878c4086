/*
 * Converts a pick-list parameter between its stored integer index and the text shown for it. The
 * dictionary maps localized display text to index: parsing looks text up by key, formatting scans
 * the values for the index, and the standard values offered to an editor are the indices
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Owen.ExternalInterfaces.Properties;
using Owen.General;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// Конвектор для списка выбора
    /// </summary>
    internal sealed class
        ListValueTypeConverter : StringConverter
    {
        /// <summary>
        /// Значения в виде пар "Отображаемое значение" - "Записываемое значение"
        /// </summary>
        private readonly Dictionary<string, int> _values;

        /// <summary>
        /// Leaves _values null, while the list and lookup members below read it.
        /// </summary>
        public ListValueTypeConverter()
        {
        }

        /// <summary>
        /// Создать конвертор.
        /// </summary>
        /// <param Name="values">Значения для списка выбора.</param>
        public ListValueTypeConverter(IEnumerable<Owen.ProgrammableRelay.ItemEnum> values)
        {
            // The key is the item text for the current UI culture, so two items with the same text
            // in that culture make ToDictionary throw.
            _values = values.ToDictionary(key => key.Value.SubString(CultureInfo.CurrentUICulture), element => element.Index);
        }

        public override bool
            GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool
            GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive means the editor offers only the listed values and no free text.
            return true;
        }

        public override TypeConverter.StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            // These are the integer indices, and ConvertTo turns each one into its text for
            // display.
            return new TypeConverter.StandardValuesCollection(_values.Values);
        }

        public override bool
            CanConvertFrom(ITypeDescriptorContext context,
                Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object
            ConvertFrom(ITypeDescriptorContext context,
                CultureInfo culture,
                object value)
        {
            if (value == null)
            {
                return null;
            }

            // Numeric text is returned as the index unchanged, even when no item has that index.
            if (int.TryParse(value.ToString(), out var i))
            {
                return i;
            }

            // Text that matches no item yields -1.
            return _values.TryGetValue(value.ToString(), out i) ? i : -1;
        }

        public override object
            ConvertTo(ITypeDescriptorContext context,
                CultureInfo culture,
                object value,
                Type destinationType)
        {
            try
            {
                var valueAsInteger = Convert.ToInt32(value);
                // With no match, FirstOrDefault returns the default pair (null key, 0), which no
                // real entry equals because dictionary keys are never null. For example, 2 gives
                // the text of item 2, while 7 with no such item gives EmptyVariable.
                var result = _values.FirstOrDefault(item => item.Value == valueAsInteger);
                return result.Equals(new KeyValuePair<string, int>())
                    ? Resources.EmptyVariable
                    : result.Key;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                // Values that cannot become an Int32 are left to StringConverter's own formatting.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
