/*
 * Builds the three grid columns that show a parameter's unit name, value and bound variable. Each
 * column is bound by name to a ParameterViewModel property and gets a specific cell type that
 * handles editing. Header text comes from that property's DisplayNameAttribute, so renaming a
 * property without keeping the attribute changes what the user sees.
 */
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using System.ComponentModel;
using System.Linq;
using ElreVio.ContainersVer2Module.PresentationLayer;
using System.Windows.Forms;
using Owen.ExternalInterfaces;

namespace ElreVio.ContainersVer2Module.Infrastructure.Details
{
	public sealed class DataGridViewColumnFactory : IDataGridViewColumnFactory
	{
		public DataGridViewColumn CreateNameColumn()
		{
			var propertyName = nameof(ParameterViewModel.UnitName);
			// FillWeight 150 makes this column take one and a half times the share of a
			// default-weight column when the grid fills its width.
			var unitNameColumn =
				new DataGridViewColumn(new ParameterUnitNameCell())
				{
					DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleLeft},
					FillWeight = 150,
					DataPropertyName = propertyName,
					Name = propertyName,
					HeaderText = GetDisplayName(propertyName)
				};
			return unitNameColumn;
		}

		public DataGridViewColumn CreateValueColumn()
		{
			var propertyName = nameof(ParameterViewModel.Value);
			var valueColumn =
				new DataGridViewColumn(new ParameterValueCell())
				{
					DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleCenter},
					DataPropertyName = propertyName,
					Name = propertyName,
					HeaderText = GetDisplayName(propertyName)
				};
			return valueColumn;
		}

		public DataGridViewColumn CreateVariableColumn(IProgramRelayContextAdapter programRelayContextAdapter)
		{
			var propertyName = nameof(ParameterViewModel.BindingVariable);
			var variableColumn =
				new VariableDescriptorColumn(new LabelButtonEditingPresenterFactory(programRelayContextAdapter))
				{
					DefaultCellStyle = {Alignment = DataGridViewContentAlignment.MiddleCenter},
					DataPropertyName = propertyName,
					Name = propertyName,
					HeaderText = GetDisplayName(propertyName),
					SortMode = DataGridViewColumnSortMode.Automatic,
					CellTemplate = new VariableDescriptorCell()
				};
			return variableColumn;
		}

		/// <summary>
		/// Looks up the public property on ParameterViewModel and takes its first
		/// DisplayNameAttribute. If the property does not exist, the null-conditional call leads to
		/// the fallback. With no attribute the raw name is returned, so a Value property without
		/// one gets the header "Value".
		/// </summary>
		private static string GetDisplayName(string propertyName)
		{
			var attribute = typeof(ParameterViewModel).GetProperty(propertyName)?.GetCustomAttributes(true).OfType<DisplayNameAttribute>()
					.FirstOrDefault();
			return attribute == null ? propertyName : attribute.DisplayName;
		}
	}
}
