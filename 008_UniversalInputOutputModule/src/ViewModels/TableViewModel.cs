/*
 * Holds the parameter list shown in the table. It builds a ParameterViewModel per model parameter,
 * using the converter and type display name the model supplies, and exposes them through a
 * filtered SourceList that the view binds to. Every parameter change re-runs the usage filter, so
 * parameters whose usage depends on others can appear or vanish as values are edited. It also
 * tracks the selected parameter for the description panel, swaps in list cells for types with
 * exclusive standard values, and handles the grid's right-click, reset and data-error events for
 * the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using UniversalInputOutputModule.Helper;
using UniversalInputOutputModule.Models;

namespace UniversalInputOutputModule.ViewModels
{
    sealed class TableViewModel : BaseViewModelWithValidation, IDisposable
    {
        private readonly InputOutputModel _model;
        private readonly IShowingMessage _hostMessage;
        private ParameterViewModel _selectedParameter;
        private readonly List<ParameterViewModel> _parameterViewModels;
        private readonly SourceList<ParameterViewModel> _bindingList;
        /// <summary>
        /// Owned by this instance and disposed in Dispose.
        /// </summary>
        private readonly Font _fontItalic = new Font(SystemFonts.DefaultFont, FontStyle.Italic);

        public ParameterViewModel SelectedParameter
        {
            get { return this._selectedParameter; }
            set
            {
                // Reference comparison avoids raising PropertyChanged when the same instance is
                // reassigned.
                if (ReferenceEquals(this._selectedParameter, value))
                {
                    return;
                }

                this._selectedParameter = value;
                OnPropertyChanged(() => SelectedParameter);
            }
        }

        /// <summary>
        /// Recomputed on each read from the current selection, so it is empty only when the
        /// selection is null.
        /// </summary>
        public string ParameterDescription => this._selectedParameter == null
            ? string.Empty
            : string.Join("<br/>", this._selectedParameter.GetDetailsDescription());

        internal InputOutputModel Model => this._model;

        public TableViewModel(InputOutputModel model, IShowingMessage hostMessage)
        {
            this._model = model;
            this._hostMessage = hostMessage;
            this._parameterViewModels = model.GetParameterModels().Select(item => new ParameterViewModel(item,
                    model.GetTypeConverter(item.ParameterDescriptor.TypeName),
                    model.GetTypeDisplayName(item.ParameterDescriptor.TypeName)))
                .ToList();

            // Each subscription is removed in Dispose, so the parameters stop holding handlers
            // that point back to this instance.
            this._parameterViewModels.ForEach(pv =>
            {
                pv.PropertyChanged += this.OnParameterPropertyChanged;
            });
            this._bindingList = new SourceList<ParameterViewModel>(this._parameterViewModels);
            this.FilterParameters();
            // Assigned to the field directly, so no PropertyChanged is raised during construction.
            // A model with no parameters yields the Empty placeholder rather than null.
            this._selectedParameter = this._parameterViewModels.FirstOrDefault() ?? ParameterViewModel.Empty;
        }

        private void OnParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.FilterParameters();
        }

        /// <summary>
        /// Only rows whose converter declares its standard values exclusive get a
        /// ParameterValueCell, whose items are those values converted to strings. The new cell is
        /// keyed by the ParameterValue property name, so the grid column must carry that name. Rows
        /// whose converter returns no standard values keep their original cell.
        /// </summary>
        internal void ReplaceCells(IEnumerable<DataGridViewRow> rows)
        {
            foreach (var dgvRow in rows)
            {
                var item = (ParameterViewModel)dgvRow.DataBoundItem;
                if (!item.TypeConverter.GetStandardValuesExclusive())
                {
                    continue;
                }

                var converter = item.TypeConverter;
                var cell = new ParameterValueCell()
                {
                    FlatStyle = FlatStyle.Flat
                };
                var standardValues = converter.GetStandardValues();
                if (standardValues == null)
                {
                    continue;
                }
                cell.Items.AddRange(standardValues
                    .Cast<object>()
                    .Select(value => converter.ConvertTo(value, typeof(string)))
                    .ToArray());
                dgvRow.Cells[GetPropertyName(() => item.ParameterValue)] = cell;
            }
        }

        internal SourceList<ParameterViewModel> GetSourceParameters()
        {
            return this._bindingList;
        }

        /// <summary>
        /// Visibility of each parameter is decided by
        /// ParameterUsageFiltration.ShouldParameterBeUsed. It receives all parameter models and the
        /// model's converter lookup, so a parameter can be judged against the current values of the
        /// others.
        /// </summary>
        private void FilterParameters()
        {
            foreach (var item in this._parameterViewModels)
            {
                this._bindingList.Filter(pv => ParameterUsageFiltration.ShouldParameterBeUsed(pv.Model,
                    this._parameterViewModels.Select(pvo => pvo.Model), this._model.GetTypeConverter));
            }
        }

        private void InitializeColumns(DataGridViewColumnCollection columnCollection)
        {
            // Relies on the grid having at least three columns; the third gets the italic font.
            columnCollection[2].DefaultCellStyle.Font = this._fontItalic;
        }

        internal void ResetParameterValue(NDataGridView dataGrid)
        {
            var viewModels = dataGrid.SelectedRows.OfType<DataGridViewRow>()
                .Select(item => item.DataBoundItem)
                .OfType<ParameterViewModel>();
            foreach (var item in viewModels)
            {
                item.ResetValue();
            }
        }

        /// <summary>
        /// Only right-clicks on a row act: hits on headers or empty area report a negative row
        /// index and are ignored. The clicked row is selected before the menu opens, so the reset
        /// command applies to it.
        /// </summary>
        internal void OnDataGridMouseUp(MouseEventArgs args, NDataGridView dataGrid, NContextMenu contextMenu)
        {
            if (args.Button != MouseButtons.Right)
            {
                return;
            }
            var hitTestInfo = dataGrid.HitTest(args.X, args.Y);
            if (hitTestInfo.RowIndex < 0)
            {
                return;
            }
            dataGrid.Rows[hitTestInfo.RowIndex].Selected = true;
            dataGrid.Refresh();
            contextMenu.Show(dataGrid, Cursor.Position);
        }

        internal void OnDataGridDataError(DataGridViewDataErrorEventArgs args)
        {
            // Shows the exception message, such as the range or empty-value text thrown by
            // ParameterViewModel, in the host's message box.
            this._hostMessage.ShowMessage(args.Exception.Message, MessageBoxButtons.OK, NSystemImages.Exclamation, null, null);
        }

        internal void InitializeDataGridView(NDataGridView dataGrid)
        {
            this.InitializeColumns(dataGrid.Columns);
            this.ReplaceCells(dataGrid.Rows.OfType<DataGridViewRow>());
        }

        private bool _disposed;

        /// <summary>
        /// The flag makes repeated calls harmless.
        /// </summary>
        public void Dispose()
        {
            if (this._disposed)
            {
                return;
            }
            this._fontItalic.Dispose();
            this._parameterViewModels.ForEach(pv =>
            {
                pv.PropertyChanged -= this.OnParameterPropertyChanged;
            });
            this._disposed = true;
        }
    }
}
