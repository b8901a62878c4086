/*
 * A WinForms control that shows RS485 variables in a grid bound to the presenter's view models,
 * with the supplied variable settings view in a second panel beside it. The internal constructor
 * builds the columns and binds three of the control's properties to presenter properties: the
 * selected variable, the intersected variables and whether Remove is enabled. Grid events for
 * current cell, Delete key, right click and sort, together with the context menu commands, call
 * into the presenter. Intersected variables cross the binding as grid rows on this side and view
 * models on the presenter side. The public constructor alone only lays out the controls.
 */
namespace ElreVio.InterfaceRs485.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Owen.ExternalInterfaces;
    using Owen.General;
    using ElreVio.InterfaceRs485.Presenters;
    using Nevron.UI.WinForm.Controls;  
    using Owen.ProgrammableRelay;

    /// <summary>
    ///   <para>A user control, representing Variables of RS485</para>
    ///   <para>Элемент управления, представляющий переменные RS485</para>
    /// </summary>
    public class Rs485VariablesView : UserControl
    {
        /// <summary>
        /// Assigned only by the internal constructor; the command click handlers built in
        /// GetVariableCommands read it.
        /// </summary>
        private readonly Rs485VariablesPresenter _presenter;
        /// <summary>
        /// Wraps presenter.VariableViewModels and feeds the grid, so its Position is the grid's
        /// current row.
        /// </summary>
        private readonly BindingSource _sourceVariables;

        /// <summary>
        /// Rows painted as intersected; the setter keeps them so it can restore their colours
        /// before painting a new set.
        /// </summary>
        private List<DataGridViewRow> _intersectedVariableRows;
        /// <summary>
        /// One instance is both the last context menu item and the target of
        /// RemoveVariableCommandEnabled.
        /// </summary>
        private readonly NCommand _removeVariableCommand;

        private VariableViewModel _variableViewModel;

        private IContainer components;
        private NSplitter nSplitter1;
        private NUIPanel nuiPanel1;
        private NUIPanel nuiPanel2;
        private NContextMenu nContextMenu1;
        private NDataGridView nDataGridView1;
        private PanelCommands panelCommands1;

        public Rs485VariablesView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Calls this() first so InitializeComponent has created every control before the wiring
        /// below uses it.
        /// </summary>
        internal Rs485VariablesView(Rs485VariablesPresenter presenter,Rs485BaseVariableView variableSettingsView) : this()
        {
            _presenter = presenter;
            // InitializeComponent never assigns components; both binding sources below are
            // registered in this container, so Dispose releases them with it.
            components = new ContainerThatFirstClearBindings(this);
            _intersectedVariableRows = new List<DataGridViewRow>();
            // Turned off so the grid shows only the four columns added below.
            this.nDataGridView1.AutoGenerateColumns = false;
            _sourceVariables = new BindingSource(this.components)
            {
                DataSource = presenter.VariableViewModels
            };
            this.nDataGridView1.DataSource = _sourceVariables;
            this._removeVariableCommand = new NCommand(new NCommandProperties
            {
                Text = ElreVio.InterfaceRs485.Properties.Resources.String7
            });
            this._removeVariableCommand.Properties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.Delete_16;
            this.nuiPanel2.Controls.Add(variableSettingsView);
            // The iterator runs only when ToArray enumerates it. That creates the add and
            // replicate commands and passes this control as the replicate owner.
            var variableCommands = GetVariableCommands(this);
            this.nContextMenu1.Commands.AddRange(variableCommands.ToArray());





            // Each DataPropertyName must name a property of the items in VariableViewModels, or
            // that column stays blank.
            this.nDataGridView1.Columns.AddRange(new DataGridViewColumn[]
            {
             new DataGridViewTextBoxColumn
                 {HeaderText = ElreVio.InterfaceRs485.Properties.Resources.VariableName, Width = 100, DataPropertyName = "Name"},
             new DataGridViewTextBoxColumn
                 {
                     HeaderText = ElreVio.InterfaceRs485.Properties.Resources.Type, Width = 130, DefaultCellStyle = new DataGridViewCellStyle {Alignment = DataGridViewContentAlignment.MiddleCenter},DataPropertyName = "TypeVariable"
                 },
             new DataGridViewTextBoxColumn
                 {HeaderText = Owen.ExternalInterfaces.Properties.Resources.String9, Width = 100,DefaultCellStyle = new DataGridViewCellStyle {Alignment = DataGridViewContentAlignment.MiddleCenter}, DataPropertyName = "Register"},
             new DataGridViewTextBoxColumn
                 {HeaderText = Owen.ExternalInterfaces.Properties.Resources.String10, Width = 150, DefaultCellStyle = new DataGridViewCellStyle {Alignment = DataGridViewContentAlignment.MiddleCenter},
                     DataPropertyName = "Comment"}
            });
            
            
            // биндинги
            var presenterBindings = new BindingSource(this.components)
            {
                presenter
            };
            // Keeps the control's selection and the presenter's SelectedVariableOfTable in step
            // through presenterBindings.
            this.DataBindings.Add(
                "SelectedVariableOfTable",
                presenterBindings,
                "SelectedVariableOfTable",
                false,
                DataSourceUpdateMode.OnPropertyChanged);

            // The presenter side holds a list of VariableViewModelOfTable and this control holds
            // grid rows. Format converts toward the control and Parse converts back.
            var intersectedVariablesBinding = new Binding(
                "IntersectedVariableRows",
                presenterBindings,
                "IntersectedVariables",
                false,
                DataSourceUpdateMode.OnPropertyChanged);

            intersectedVariablesBinding.Format += this.OnIntersectedVariablesFormat;

            intersectedVariablesBinding.Parse += (_, args) =>
            {
                // Maps each row to its bound item. The Cast throws if any item is not a
                // VariableViewModelOfTable.
                args.Value = ((List<DataGridViewRow>) args.Value)
                    .Select(item => item.DataBoundItem)
                    .Cast<VariableViewModelOfTable>()
                    .ToList();
            };

            this.DataBindings.Add(intersectedVariablesBinding);

            this.DataBindings.Add(
                "RemoveVariableCommandEnabled",
                presenterBindings,
                "RemoveVariableCommandEnabled",
                false,
                DataSourceUpdateMode.OnPropertyChanged);
            

            // обработчики контролов
            this.nDataGridView1.CurrentCellChanged += (e, m) =>
            {
                // Null when the grid has no current row, for example when it is empty.
                var currentRow = this.nDataGridView1.CurrentRow;

                if (currentRow == null)
                    return;

                // While the edited variable fails validation, selection may not move. The reset to
                // the erroneous variable is posted, so it runs after this handler returns and not
                // inside the grid's own cell change.
                if (presenter.SelectedVariableViewModel != VariableViewModel.Empty &&
                    !presenter.SelectedVariableViewModel.IsValidated())
                {
                    var variableWithError = presenter.SelectedVariableOfTable;

                    SynchronizationContext.Current.Post(s =>
                    {
                        this._sourceVariables.Position = _sourceVariables
                            .Cast<VariableViewModelOfTable>()
                            .ToList()
                            .FindIndex(item =>
                                item.VariableUId == variableWithError.VariableUId);
                    }, null);
                }
                else
                {
                    // Only a valid edit lets the selection move. The presenter then gets the row's
                    // item and a new settings view model built from it.
                    presenter.SelectedVariableOfTable = currentRow.DataBoundItem as VariableViewModelOfTable;
                    presenter.SelectedVariableViewModel = presenter.CreateVariableViewModel(presenter.SelectedVariableOfTable);
                    currentRow.Selected = true;
                }
            };

            this.nDataGridView1.KeyDown += (sender, e) =>
            {
                if (e.KeyData == Keys.Delete)
                    presenter.RemoveSelectedVariables();
            };


            // A right click first makes the row under the cursor the presenter's selection. The
            // menu is shown even over empty grid space.
            this.nDataGridView1.MouseUp += (_, e) =>
          {
              if (e.Button == MouseButtons.Right)
              {
                  var hitTestInfo = this.nDataGridView1.HitTest(e.X, e.Y);

                  if (hitTestInfo.RowIndex != -1)
                  {
                      presenter.SelectedVariableOfTable =
                          this.nDataGridView1.Rows[hitTestInfo.RowIndex].DataBoundItem as VariableViewModelOfTable;

                      this.nDataGridView1.Refresh();
                  }

                  this.nContextMenu1.Show(this, Cursor.Position);
              }
          };

            // Sorting moves rows, so the set of highlighted rows is recomputed.
            this.nDataGridView1.Sorted += (e, m) =>
            {
                presenter.RefreshIntersectedVariables();
            };

            // The presenter's item collection is filled only when the control loads, and IsError
            // is called right after.
            this.Load += (e, m) =>
            {
                presenter.InitializeItemCollection();
                presenter.IsError();
            };
            
            this._removeVariableCommand.Click += (e, m) =>
            {
                presenter.RemoveSelectedVariables();
            };
           
        }

        

        [Bindable(true, BindingDirection.OneWay)]
        public bool RemoveVariableCommandEnabled
        {
            get { return this._removeVariableCommand.Enabled; }

            set { this._removeVariableCommand.Enabled = value; }
        }

        /// <summary>
        /// The setter restores grid default colours on the previously stored rows, then paints the
        /// new rows Khaki, or Coral while selected. Example: old {A,B} and new {B,C} resets A and
        /// B, then paints B and C. The value must not be null.
        /// </summary>
        [Bindable(true, BindingDirection.OneWay)]
        public List<DataGridViewRow> IntersectedVariableRows
        {
            get { return this._intersectedVariableRows; }

            set
            {
                foreach (var cell in this._intersectedVariableRows.SelectMany(item => item.Cells.Cast<DataGridViewCell>()))
                {
                    cell.Style.BackColor = this.nDataGridView1.RowsDefaultCellStyle.BackColor;
                    cell.Style.SelectionBackColor = this.nDataGridView1.RowsDefaultCellStyle.SelectionBackColor;
                }

                foreach (var cell in value.SelectMany(item => item.Cells.Cast<DataGridViewCell>()))
                {
                    cell.Style.BackColor = Color.Khaki;
                    cell.Style.SelectionBackColor = Color.Coral;
                }

                this._intersectedVariableRows = value;
            }
        }

        [Bindable(true, BindingDirection.OneWay)]
        public VariableViewModelOfTable SelectedVariableOfTable
        {
            get
            {
                // Null when the list is empty.
                return this._sourceVariables.Current as VariableViewModelOfTable;
            }

            set
            {
                // Matches on VariableModel, so a different wrapper object for the same model still
                // finds its row. Value must not be null while the list has items.
                var position = this._sourceVariables
                    .Cast<VariableViewModelOfTable>()
                    .ToList()
                    .FindIndex(item => item.VariableModel == value.VariableModel);

                // Not found (-1) or already current leaves Position alone, so no extra
                // CurrentCellChanged is raised.
                if (position >= 0 && position != this._sourceVariables.Position)
                {
                    this._sourceVariables.Position = position;
                }
            }
        }

        /// <summary>
        /// Yields add, replicate, then the shared remove command. Each enumeration creates new add
        /// and replicate commands with their own click handlers.
        /// </summary>
        internal IEnumerable<NCommand> GetVariableCommands(IWin32Window owner)
        {
            var addVaribleCommand = new NCommand(new NCommandProperties
            {
                Text = ElreVio.InterfaceRs485.Properties.Resources.AddVariable
            });

            addVaribleCommand.Properties.ImageInfo.Image = Owen.ExternalInterfaces.Properties.Resources.AddVar_16;

            addVaribleCommand.Click += (e, m) => { this._presenter.AddNewVariable(); };

            yield return addVaribleCommand;

            var replicateVariableCommand = new NCommand(new NCommandProperties
            {
                Text = ElreVio.InterfaceRs485.Properties.Resources.Replicate
            });

            replicateVariableCommand.Properties.ImageInfo.Image = ElreVio.InterfaceRs485.Properties.Resources.CopyVar_16;

            replicateVariableCommand.Click += (e, m) =>
            {
                this._presenter.ReplicateVariable(owner);
            };

            yield return replicateVariableCommand;

            yield return this._removeVariableCommand;
        }

        internal PanelCommands PanelCommands
        {
            get
            {
                return this.panelCommands1;
            }
        }

        /// <summary>
        /// A row whose DataBoundItem throws IndexOutOfRangeException is treated as unbound and
        /// yields null.
        /// </summary>
        internal static VariableViewModelOfTable AsVaribleViewModel(DataGridViewRow row)
        {
            try
            {
                return row.DataBoundItem as VariableViewModelOfTable;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }
        /// <summary>
        /// Keeps grid rows whose model appears in the presenter's list, in grid order. Example:
        /// models {M2,M5} against rows bound to M1..M6 gives the rows for M2 and M5. Unbound rows
        /// compare as a null model.
        /// </summary>
        private void OnIntersectedVariablesFormat(object sender, ConvertEventArgs e)
        {
            var viewModels = ((List<VariableViewModelOfTable>)e.Value)
                    .Select(item => item.VariableModel)
                    .ToList();

            e.Value = this.nDataGridView1.Rows
                    .Cast<DataGridViewRow>()
                    .Where(item => viewModels.IndexOf(AsVaribleViewModel(item)?.VariableModel) >= 0)
                    .ToList();
        }

        /// <summary>
        /// Disposing components also disposes both binding sources registered in it.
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
        /// Designer layout: the grid sits in panelCommands1 inside nuiPanel1, with a splitter
        /// beside it, and nuiPanel2 holds the settings view. The grid allows single full-row
        /// selection and no user adding, deleting or copying.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(Rs485VariablesView));
            var columnHeadersCellStyle = new DataGridViewCellStyle();
            this.nSplitter1 = new NSplitter();
            this.nuiPanel1 = new NUIPanel();
            this.panelCommands1 = new PanelCommands();
            this.nDataGridView1 = new NDataGridView();
            this.nuiPanel2 = new NUIPanel();
            this.nContextMenu1 = new NContextMenu();
            this.nuiPanel1.SuspendLayout();
            ((ISupportInitialize)this.nDataGridView1).BeginInit();
            this.SuspendLayout();

            // nSplitter1
            resources.ApplyResources(this.nSplitter1, "nSplitter1");
            this.nSplitter1.Name = "nSplitter1";
            this.nSplitter1.TabStop = false;

            // nuiPanel1
            this.nuiPanel1.Controls.Add(this.panelCommands1);
            resources.ApplyResources(this.nuiPanel1, "nuiPanel1");
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = (ColorScheme)29;
            this.nuiPanel1.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.nuiPanel1.Palette.Window = Color.FromArgb(245, 245, 245);

            // panelCommands1
            this.panelCommands1.BorderColor = Color.Empty;
            this.panelCommands1.Content = this.nDataGridView1;
            resources.ApplyResources(this.panelCommands1, "panelCommands1");
            this.panelCommands1.Name = "panelCommands1";

            // nDataGridView1
            this.nDataGridView1.AllowUserToAddRows = false;
            this.nDataGridView1.AllowUserToDeleteRows = false;
            this.nDataGridView1.AllowUserToResizeRows = false;
            this.nDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.nDataGridView1.BackgroundColor = Color.FromArgb(225, 225, 225);
            this.nDataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.nDataGridView1.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.nDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.nDataGridView1, "nDataGridView1");
            this.nDataGridView1.EnableCellCustomDraw = false;
            this.nDataGridView1.GridColor = Color.FromArgb(180, 180, 180);
            this.nDataGridView1.MultiSelect = false;
            this.nDataGridView1.Name = "nDataGridView1";
            this.nDataGridView1.Palette = (NPalette)resources.GetObject("nDataGridView1.Palette");
            this.nDataGridView1.RowHeadersVisible = false;
            this.nDataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // nuiPanel2
            this.nuiPanel2.AutoScroll = true;
            resources.ApplyResources(this.nuiPanel2, "nuiPanel2");
            this.nuiPanel2.FillInfo.Color = SystemColors.Control;
            this.nuiPanel2.FillInfo.FillStyle = (FillStyle)1;
            this.nuiPanel2.Name = "nuiPanel2";
            this.nuiPanel2.Size = new Size(324, 361);
            this.nuiPanel2.Palette.BaseScheme = (ColorScheme)29;
            this.nuiPanel2.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
            this.nuiPanel2.Palette.Window = Color.FromArgb(245, 245, 245);

            // Rs485VariablesView
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.nuiPanel1);
            this.Controls.Add(this.nSplitter1);
            this.Controls.Add(this.nuiPanel2);
            this.DoubleBuffered = true;
            this.Name = "Rs485VariablesView";
            this.nuiPanel1.ResumeLayout(false);
            ((ISupportInitialize)this.nDataGridView1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
