/*
 * Hosts the parameter table as a tree-node page: a grid bound to the view model's filtered
 * parameter list, a rich-text label with the selected parameter's details, and a context menu with
 * a reset command. The constructor wires the grid's events to TableViewModel and binds
 * SelectedParameterViewModel two-way to the view model's SelectedParameter.
 * SelectedParameterViewModelChanged serves as the change notification for that binding. After
 * sorting or any list change, the replacement value cells are reapplied to the current rows. The
 * INodeContainer members do no work beyond returning the tree node, the model and this control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using UniversalInputOutputModule.ViewModels;

namespace UniversalInputOutputModule.Views
{
    class TableView : UserControl, INodeContainer
    {
        private readonly TableViewModel _viewModel;
        private readonly TreeNodeEx _treeNode;
        private IContainer components;
        private NDataGridView nDataGridView2;
        private NContextMenu nContextMenu1;
        private NRichTextLabel labelDescription;
        private NSplitter nSplitter1;

        /// <summary>
        /// Follows the PropertyNameChanged pattern, which Windows Forms data binding uses to detect
        /// changes to SelectedParameterViewModel and push them to the view model.
        /// </summary>
        public event EventHandler SelectedParameterViewModelChanged;

        private void FireSelectedParameterViewModelChanged() =>
            this.SelectedParameterViewModelChanged?.Invoke(this, EventArgs.Empty);

        [Bindable(true, BindingDirection.TwoWay)]
        public ParameterViewModel SelectedParameterViewModel
        {
            get
            {
                // Reads the bound item of the first selected row; with MultiSelect off there is at
                // most one. No selection gives ParameterViewModel.Empty.
                return nDataGridView2.SelectedRows
                                        .OfType<DataGridViewRow>()
                                        .Select(item => item.DataBoundItem)
                                        .OfType<ParameterViewModel>()
                                        .FirstOrDefault()
                                   ?? ParameterViewModel.Empty;
            }

            set
            {
                var row = nDataGridView2.Rows
                                     .OfType<DataGridViewRow>()
                                     .FirstOrDefault(item =>
                                     {
                                         // A row whose bound item cannot be read counts as no
                                         // match instead of aborting the search.
                                         try
                                         {
                                             return item.DataBoundItem == value;
                                         }
                                         catch (Exception)
                                         {
                                             return false;
                                         }
                                     });
                // Stops when the item has no row, for instance when it is filtered out, or when it
                // is already selected, so no redundant change event is fired.
                if (row == null || row.Selected)
                {
                    return;
                }

                row.Selected = true;
                nDataGridView2.Refresh();

                this.FireSelectedParameterViewModelChanged();
            }
        }

        internal TableView()
        {
            this.InitializeComponent();
        }

        internal TableView(TableViewModel viewModel) : this()
        {
            // Both BindingSources below are created in this container, so disposing it releases
            // them with the control.
            this.components = new ContainerThatFirstClearBindings(this);
            this._viewModel = viewModel;
            _treeNode = new TreeNodeEx(this, new NCommand[0]);

            var set = new BindingSource(this.components)
            {
                DataSource = viewModel.GetSourceParameters()
            };

            this.nDataGridView2.DataSource = set;
            // Filtering or rebinding changes the rows, so the replacement value cells are applied
            // again to whatever rows exist afterwards.
            set.ListChanged += OnBindingSourceListChanged;

            var listSource = new BindingSource(this.components)
            {
                DataSource = viewModel
            };

            // OnPropertyChanged update mode makes the view model's SelectedParameter follow the
            // grid selection as soon as SelectedParameterViewModelChanged fires.
            this.DataBindings.Add(nameof(this.SelectedParameterViewModel), listSource, nameof(viewModel.SelectedParameter),
                false, DataSourceUpdateMode.OnPropertyChanged);
            this.labelDescription.DataBindings.Add(nameof(this.labelDescription.Text), listSource,
                nameof(viewModel.ParameterDescription), false, DataSourceUpdateMode.OnPropertyChanged);

            this.nContextMenu1.Commands.AddRange(this.GetContextMenuCommands().ToArray());

            this.nDataGridView2.DataError += (sender, args) =>
            {
                viewModel.OnDataGridDataError(args);
            };

            this.nDataGridView2.MouseUp += (sender, args) =>
            {
                viewModel.OnDataGridMouseUp(args, this.nDataGridView2, this.nContextMenu1);
            };

            this.nDataGridView2.SelectionChanged += (e, i) =>
            {
                this.FireSelectedParameterViewModelChanged();
            };

            // The selected parameter is captured from the view model before the bindings are
            // reset. The position is then set to its new index, and the value cells are replaced
            // on the reordered rows.
            this.nDataGridView2.Sorted += (e, i) =>
            {
                var parameter = this._viewModel.SelectedParameter;
                set.ResetBindings(false);
                set.Position =  set.List.IndexOf(parameter);
                viewModel.ReplaceCells(this.nDataGridView2.Rows.OfType<DataGridViewRow>());
            };

            this.nDataGridView2.CurrentCellDirtyStateChanged += (s, e) =>
            {
                // Commits edits in a ParameterValueCell at once, so picking an item writes
                // ParameterValue immediately instead of when the cell loses focus. Validation
                // errors then arrive through DataError.
                if (this.nDataGridView2.CurrentCell is ParameterValueCell && this.nDataGridView2.IsCurrentCellDirty)
                {
                    this.nDataGridView2.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };

            // Column styling and cell replacement wait for Load, after the grid has been bound.
            Load += (e, i) =>
            {
                viewModel.InitializeDataGridView(this.nDataGridView2);
            };
            // Unhooks the list handler so the binding source no longer calls into this control.
            this.Disposed += (e, i) =>
            {
                viewModel.Dispose();
                set.ListChanged -= OnBindingSourceListChanged;
            };
        }

        private void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            _viewModel.ReplaceCells(this.nDataGridView2.Rows.OfType<DataGridViewRow>());
        }

        /// <summary>
        /// Yields one command; its Click resets every selected row to its default value through the
        /// view model.
        /// </summary>
        internal IEnumerable<NCommand> GetContextMenuCommands()
        {
            var command = new NCommand(new NCommandProperties()
            {
                Text = "Сбросить"
            });
            command.Click += (e, i) =>
            {
                _viewModel.ResetParameterValue(this.nDataGridView2);
            };

            yield return command;
        }

        #region INodeContainer

        public void UpdateTreeNodeText()
        {
            //do nothing
        }

        /// <summary>
        /// These INodeContainer members do nothing and report no error.
        /// </summary>
        public void UpdateDeviceParameters(out string error)
        {
            error = null;
        }

        public void UpdateModelFromParameters(out string error)
        {
            error = null;
        }

        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        public IModelInfo GetModelInfo()
        {
            return _viewModel.Model;
        }

        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }

        /// <summary>
        /// There is no top control; Content is the control itself.
        /// </summary>
        public System.Windows.Forms.Control TopControl => null;

        public System.Windows.Forms.Control Content => this;

        #endregion

        /// <summary>
        /// components also holds the BindingSources created in the constructor, so they are
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking follows reverse add order: the label docks to the bottom first, the splitter
        /// sits above it, and the grid fills the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.nDataGridView2 = new NDataGridView();
            this.nContextMenu1 = new NContextMenu();
            this.labelDescription = new NRichTextLabel();
            this.nSplitter1 = new NSplitter();
            ((ISupportInitialize)this.nDataGridView2).BeginInit();
            ((ISupportInitialize)this.labelDescription).BeginInit();
            this.SuspendLayout();
            // 
            // nDataGridView2
            // 
            this.nDataGridView2.AllowUserToAddRows = false;
            this.nDataGridView2.AllowUserToDeleteRows = false;
            this.nDataGridView2.AllowUserToResizeRows = false;
            this.nDataGridView2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.nDataGridView2.BackgroundColor = Color.FromArgb(225, 225, 225);
            this.nDataGridView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.nDataGridView2.Dock = DockStyle.Fill;
            this.nDataGridView2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.nDataGridView2.GridColor = Color.FromArgb(180, 180, 180);
            this.nDataGridView2.Location = new Point(3, 3);
            this.nDataGridView2.MultiSelect = false;
            this.nDataGridView2.Name = "nDataGridView2";
            this.nDataGridView2.RowHeadersVisible = false;
            this.nDataGridView2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.nDataGridView2.Size = new Size(363, 235);
            this.nDataGridView2.TabIndex = 1;
            // 
            // labelDescription
            // 
            this.labelDescription.ClientPadding = new NPadding(5);
            this.labelDescription.Dock = DockStyle.Bottom;
            this.labelDescription.FillInfo.FillStyle = FillStyle.Gradient;
            this.labelDescription.FillInfo.Gradient2 = Color.LightGoldenrodYellow;
            this.labelDescription.Item.ContentAlign = ContentAlignment.TopLeft;
            this.labelDescription.Item.ImageAlign = ContentAlignment.TopLeft;
            this.labelDescription.Item.Style.FrameStyle = new NStandard3DFrameStyle(BorderStyle3D.Flat,
                SystemColors.ControlLight, SystemColors.ControlLightLight, SystemColors.ControlDark,
                SystemColors.ControlDarkDark);
            this.labelDescription.Item.Style.TextSmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            this.labelDescription.Location = new Point(3, 243);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Palette.BaseScheme = ColorScheme.Windows2000;
            this.labelDescription.ShadowInfo.Draw = false;
            this.labelDescription.Size = new Size(363, 99);
            this.labelDescription.TabIndex = 3;
            // 
            // nSplitter1
            // 
            this.nSplitter1.Dock = DockStyle.Bottom;
            this.nSplitter1.Location = new Point(3, 238);
            this.nSplitter1.MinimumSize = new Size(34, 5);
            this.nSplitter1.Name = "nSplitter1";
            this.nSplitter1.Size = new Size(363, 5);
            this.nSplitter1.TabIndex = 4;
            this.nSplitter1.TabStop = false;
            // 
            // TableView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.nDataGridView2);
            this.Controls.Add(this.nSplitter1);
            this.Controls.Add(this.labelDescription);
            this.DoubleBuffered = true;
            this.Name = "TableView";
            this.Padding = new Padding(3);
            this.Size = new Size(369, 345);
            ((ISupportInitialize)this.nDataGridView2).EndInit();
            ((ISupportInitialize)this.labelDescription).EndInit();
            this.ResumeLayout(false);
        }
    }
}
