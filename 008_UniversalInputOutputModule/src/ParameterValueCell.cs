/*
 * Combo-box cell that formats and parses through the type converter of the ParameterViewModel its
 * row is bound to. Because of this, each row can use its own converter, such as a pick list.
 */
using System.ComponentModel;
using System.Windows.Forms;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule
{
    /// <summary>
    /// Ячейка значения параметра.
    /// </summary>
    internal sealed class ParameterValueCell : DataGridViewComboBoxCell
    {
        #region Public Methods

        public override object
            ParseFormattedValue(object formattedValue,
                DataGridViewCellStyle cellStyle,
                TypeConverter formattedValueTypeConverter,
                TypeConverter valueTypeConverter)
        {
            // The converters passed in are ignored, and the bound item must be a
            // ParameterViewModel or the cast throws.
            return ((ParameterViewModel) OwningRow.DataBoundItem).TypeConverter.ConvertFrom(formattedValue);
        }

        protected override object
            GetFormattedValue(object value,
                int rowIndex,
                ref DataGridViewCellStyle cellStyle,
                TypeConverter valueTypeConverter,
                TypeConverter formattedValueTypeConverter,
                DataGridViewDataErrorContexts context)
        {
            // For example, with a list converter a stored index 2 is shown as the text of item 2.
            return ((ParameterViewModel) OwningRow.DataBoundItem).TypeConverter.ConvertTo(value, FormattedValueType);
        }

        #endregion
    }
}
