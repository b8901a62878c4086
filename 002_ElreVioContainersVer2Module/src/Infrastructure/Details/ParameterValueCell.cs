/*
 * A value cell whose editor follows the bound ParameterViewModel. EditType asks the view model for
 * text, list or date-time editing. The grid then creates a control of that type, and
 * InitializeEditingControl configures it from the same view model. ParseFormattedValue returns the
 * selected list item itself as the value. Read-only state is also decided per row by the view
 * model.
 */
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ElreVio.ContainersVer2Module.PresentationLayer;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ElreVio.ContainersVer2Module.Infrastructure.Details
{
	internal sealed class ParameterValueCell : DataGridViewTextBoxCell
	{
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			var control = DataGridView.EditingControl;

			switch (control)
			{
				// A plain text box needs no setup beyond the base initialization.
				case DataGridViewTextBoxEditingControl _:
					break;

				case DataGridViewComboBoxEditingControl editingControl:
					// List editing needs the row's view model to supply the items, so an unbound
					// row fails here.
					var viewModel = OwningRow.DataBoundItem as ParameterViewModel ?? throw new InvalidOperationException();

					// DropDownList limits the choice to listed items; free text cannot be typed.
					editingControl.DropDownStyle = ComboBoxStyle.DropDownList;
					editingControl.FlatStyle = FlatStyle.Flat;
					// The grid may reuse one editing control for several cells, so items from an
					// earlier cell are removed first.
					editingControl.Items.Clear();
					var valueList = viewModel.GetValueList().ToArray();
					editingControl.Items.AddRange(valueList);
					// Preselects the item equal to the shown value; with no match SelectedItem
					// stays null.
					editingControl.SelectedItem = valueList.FirstOrDefault(item => Equals(item, initialFormattedValue));

					break;

				case DataGridViewDateTimeCellEditingControl dateTimeCellEditingControl:
					var dateTimeViewModel = OwningRow.DataBoundItem as ParameterViewModel ?? throw new InvalidOperationException();

					dateTimeCellEditingControl.EditingControlFormattedValue = dateTimeViewModel.Value;
					// DateTime.Parse uses the current culture, and a bound string it cannot read
					// throws FormatException while editing starts.
					dateTimeCellEditingControl.MinDate = DateTime.Parse(dateTimeViewModel.MinValueAsString);
					dateTimeCellEditingControl.MaxDate = DateTime.Parse(dateTimeViewModel.MaxValueAsString);

					break;
				default:
					// Any editor other than the three handled types is rejected.
					throw new NotSupportedException();
			}
		}

		public override Type EditType => GetEditingControlType();

		public override Type ValueType => typeof(object);

		public override Type FormattedValueType => typeof(string);

		public override object DefaultNewRowValue => null;

		private Type GetEditingControlType()
		{
			var parameterViewModel = (ParameterViewModel)OwningRow.DataBoundItem;
			// Without a bound view model, such as on an unbound row, the cell falls back to the
			// base editor type.
			if (parameterViewModel == null) return base.EditType;

			Type type;
			switch (parameterViewModel.GetSupportedValueList())
			{
				case DataGridCellEditTypeEnum.Text:
					type = typeof(DataGridViewTextBoxEditingControl);
					break;
				case DataGridCellEditTypeEnum.ValueList:
					type = typeof(DataGridViewComboBoxEditingControl);
					break;
				case DataGridCellEditTypeEnum.DateTime:
					type = typeof(DataGridViewDateTimeCellEditingControl);
					break;
				default:
					// An edit kind outside the three known values throws instead of picking an
					// editor.
					throw new ArgumentOutOfRangeException();
			}

			return type;
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (DataGridView.EditingControl is DataGridViewComboBoxEditingControl editingControl)
			{
				// With a combo box the chosen item object is the value, which ValueType object
				// allows, rather than its display string.
				return editingControl.SelectedItem;
			}
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}


		public override bool ReadOnly
		{
			get => IsReadOnly();
			set => base.ReadOnly = value;
		}

		/// <summary>
		/// Rows bound to a ParameterViewModel take their read-only flag from it and ignore the
		/// stored flag. The setter still stores the flag for unbound rows.
		/// </summary>
		private bool IsReadOnly()
		{
			var parameterViewModel = OwningRow.DataBoundItem as ParameterViewModel;
			if (parameterViewModel == null) return base.ReadOnly;
			return parameterViewModel.ReadOnly;
		}
	}
}
