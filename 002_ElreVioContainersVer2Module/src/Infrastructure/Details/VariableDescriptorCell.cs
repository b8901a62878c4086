/*
 * A grid cell that holds an IVariableDescriptor, displays it by variable name and is edited
 * through the column's LabelButtonEditingControl. It becomes read-only for rows whose view model
 * reports a type that cannot be bound.
 */
using System;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using System.ComponentModel;
using System.Windows.Forms;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.ContainersVer2Module.Infrastructure.Details
{
	public sealed class VariableDescriptorCell : DataGridViewTextBoxCell
	{
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
			DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// The cell depends on its column to prepare the editor, so placing it in any other
			// column type throws.
			if (!(OwningColumn is VariableDescriptorColumn editingPresenterColumn)) throw new InvalidOperationException();

			// The grid makes the editor of EditType, but Mono's text box cell puts its own text box in
			// its place: there the cell opens the picker itself, takes the choice and shows its name.
			var editingControl = DataGridView.EditingControl as LabelButtonEditingControl ?? new LabelButtonEditingControl();
			// The column sets up the control, and its presenter, for the row's bound item.
			editingPresenterColumn.InitializeEditingControl(editingControl,
				OwningRow.DataBoundItem);
			// If Edit returns false the picker was not confirmed, and the cell value and text stay
			// as they were.
			if (editingControl != DataGridView.EditingControl && editingControl.Presenter.Edit())
			{
				// The chosen descriptor is stored directly as the cell value; the text box then
				// shows the presenter's text for it.
				Value = editingControl.EditingControlFormattedValue;
				DataGridView.EditingControl.Text = editingControl.Presenter.Text;
			}
		}

		/// <summary>Text from Mono's text box keeps the cell's variable.</summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
			TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter) => formattedValue as IVariableDescriptor ?? Value;

		public override Type ValueType => typeof(IVariableDescriptor);

		public override Type FormattedValueType => typeof(string);

		public override Type EditType => typeof(LabelButtonEditingControl);

		public override object DefaultNewRowValue => null;

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
			DataGridViewDataErrorContexts context)
		{
			// Null or any value that is not a descriptor is shown as the resource text for an
			// empty variable.
			if (!(value is IVariableDescriptor descriptor))
			{
				return Resources.EmptyVariable;
			}
			return descriptor.NameVariable;
		}

		public override bool ReadOnly
		{
			get
			{
				// Rows not bound to a ParameterViewModel fall back to the stored read-only flag.
				return OwningRow.DataBoundItem is ParameterViewModel viewModel ? viewModel.IsTypeNotSupportedForBinding() : base.ReadOnly;
			}
			set => base.ReadOnly = value;
		}
	}
}
