/*
 * A unit-name text cell that shows UnitName but opens its editor on the row's Name, and returns
 * typed text as the new value without conversion.
 */
using System;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using System.ComponentModel;
using System.Windows.Forms;

namespace ElreVio.ContainersVer2Module.Infrastructure.Details
{
	public class ParameterUnitNameCell : DataGridViewTextBoxCell
	{
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			// The cast requires the row to be bound to a ParameterViewModel; any other bound
			// object makes this throw.
			var parameterViewModel = (ParameterViewModel)OwningRow.DataBoundItem;

			// This runs after the base call, so the editor's initial text is replaced by the
			// parameter's Name.
			DataGridView.EditingControl.Text = parameterViewModel.Name;
		}

		/// <summary>
		/// The cell is edited with a standard text box editing control.
		/// </summary>
		public override Type EditType => typeof(DataGridViewTextBoxEditingControl);

		public override Type ValueType => typeof(string);

		public override Type FormattedValueType => typeof(string);

		public override object DefaultNewRowValue => null;

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			// Strings skip the base conversion and come back unchanged; only non-string input goes
			// through the type converters.
			if (formattedValue is string text) return text;
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}
	}
}
