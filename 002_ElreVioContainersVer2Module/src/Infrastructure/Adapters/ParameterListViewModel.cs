using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.Entities;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// The grid of one catalog: a row per parameter, and the name and attributes of the selected one.
    /// </summary>
    public sealed class ParameterListViewModel : BaseViewModel
    {
        private readonly ParametersCatalogModel _catalogModel;
        private readonly IProgramRelayContextAdapter _programRelayContextAdapter;
        private ParameterViewModel _selectedParameter;

        public ParameterListViewModel(ParametersCatalogModel catalogModel, string containerName,
            IProgramRelayContextAdapter programRelayContextAdapter, IContainerParameterUpdater parameterUpdater)
        {
            _catalogModel = catalogModel;
            _programRelayContextAdapter = programRelayContextAdapter;
            // Row models are built once here. Parameters that reach the catalog model later get no
            // row.
            ParameterViewModels = catalogModel.GetParameters()
                .Select(parameter => new ParameterViewModel(parameter, catalogModel, containerName, programRelayContextAdapter, parameterUpdater))
                .ToList();
        }

        public List<ParameterViewModel> ParameterViewModels { get; }

        public string CatalogName => _catalogModel.Catalog.Name;

        public ParameterViewModel SelectedParameter
        {
            get => _selectedParameter;
            set
            {
                // A null selection turns both the name and the attribute text into empty strings.
                _selectedParameter = value;
                OnPropertyChanged(nameof(SelectedParameterName));
                UpdateAttributesValueText();
            }
        }

        public string SelectedParameterName => _selectedParameter?.Name ?? string.Empty;

        public string AttributesValueText { get; private set; } = string.Empty;

        /// <summary>
        /// Columns are yielded lazily in this order: name, value, linked variable. Each enumeration
        /// asks the factory for new columns.
        /// </summary>
        public IEnumerable<DataGridViewColumn> GetColumns(IDataGridViewColumnFactory columnFactory)
        {
            yield return columnFactory.CreateNameColumn();
            yield return columnFactory.CreateValueColumn();
            yield return columnFactory.CreateVariableColumn(_programRelayContextAdapter);
        }

        public IModelInfo GetModelInfo()
        {
            return _catalogModel;
        }

        /// <summary>
        /// Recomputes from the current selection. Setting SelectedParameter is the only other
        /// trigger, so call this after the selected parameter itself changes.
        /// </summary>
        public void UpdateAttributesValueText()
        {
            AttributesValueText = _selectedParameter?.GetAttributesText() ?? string.Empty;
            OnPropertyChanged(nameof(AttributesValueText));
        }
    }
}
