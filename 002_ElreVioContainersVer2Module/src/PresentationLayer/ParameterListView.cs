/*
 * Shows a catalog's parameters in an editable grid, with a bottom panel showing the selected
 * parameter's name and attributes, and exposes the control as the content of a tree node. The
 * view-model constructor builds the grid columns from the view model and binds the grid to its
 * parameter list. It also binds the labels and a panel error provider to the view model itself.
 * Selecting a cell writes that row's parameter back to the view model, which the labels then
 * reflect. Edits are gated when they begin and validated while the editor is open, and Commit
 * closes any pending edit before the host proceeds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ElreVio.ContainersVer2Module.Infrastructure.Details;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;
using Owen.ProgrammableRelay;
namespace ElreVio.ContainersVer2Module.PresentationLayer
{
	public class ParameterListView : UserControl, INodeContainer, IDisposable, ICommitUserChanges
	{
		private readonly ParameterListViewModel _viewModel;
		private readonly TreeNodeEx _treeNode;
		/// <summary>
		/// Error provider for the grid's in-place editor, set by the validating behaviour and read
		/// by Commit to decide whether to keep or discard the edit.
		/// </summary>
		private readonly ErrorProvider _cellErrorProvider;
		private IContainer components;
		private ErrorProvider errorProvider1;
		private NSplitter nSplitter1;
		private NUIPanel nuiPanel1;
		private Label attributesLabel;
		private Label parameterNameLabel;
		private NDataGridView parametersNDataGridView;
		public Control TopControl { get; }
		public Control Content
		{
			get { return this; }
		}
		/// <summary>
		/// Only lays out the controls; without the view-model constructor the grid has no columns,
		/// data or event handlers.
		/// </summary>
		public ParameterListView()
		{
			InitializeComponent();
		}
		public ParameterListView(ParameterListViewModel viewModel)
			: this()
		{
			_viewModel = viewModel;
			// Replaces the designer container, so the binding sources created below are owned by
			// this one and disposed with the control.
			components = new Owen.General.ContainerThatFirstClearBindings(this);
			_treeNode = new TreeNodeEx(this, Enumerable.Empty<NCommand>())
			{
				Text = viewModel.CatalogName
			};
			parametersNDataGridView.AutoGenerateColumns = false;
			foreach (var column in viewModel.GetColumns(new DataGridViewColumnFactory()))
			{
				parametersNDataGridView.Columns.Add(column);
			}
			parametersNDataGridView.DataSource = new BindingSource(components)
			{
				DataSource = viewModel.ParameterViewModels
			};
			// A one-item binding source over the view model itself, so the labels and
			// errorProvider1 track its properties rather than a grid row.
			var dataSource = new BindingSource(components)
			{
				{viewModel}
			};
			parameterNameLabel.DataBindings.Add("Text", dataSource, "SelectedParameterName");
			attributesLabel.DataBindings.Add("Text", dataSource, "AttributesValueText", true, DataSourceUpdateMode.OnValidation);
			errorProvider1.DataSource = dataSource;
			errorProvider1.Icon = Resources.warning_2099;
			#region Events
			Disposed += (e, i) => _treeNode.Dispose();
			parametersNDataGridView.SelectionChanged += (sender, args) =>
			{
				// With single-cell selection the first selected cell identifies the row; no
				// selection or a non-parameter row item clears SelectedParameter.
				var selectedRow = ((DataGridView) sender).SelectedCells.OfType<DataGridViewCell>().FirstOrDefault()?.OwningRow;
				viewModel.SelectedParameter = selectedRow?.DataBoundItem as ParameterViewModel;
			};
			parametersNDataGridView.DataBindingComplete += (e, i) =>
			{
				(parametersNDataGridView.Columns["Value"] ?? throw new InvalidOperationException()).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			};
			parametersNDataGridView.CellBeginEdit += (sender, args) =>
			{
				var cell = parametersNDataGridView.Rows[args.RowIndex].Cells[args.ColumnIndex];
				// Refuses the edit for read-only cells and for variable-descriptor cells whose
				// parameter type cannot be bound.
				if (cell.ReadOnly || (IsVariableDescriptorCell(cell) && ((ParameterViewModel) cell.OwningRow.DataBoundItem).IsTypeNotSupportedForBinding()))
				{
					args.Cancel = true;
				}
			};
			parametersNDataGridView.CellPainting += OnParametersDataGridViewCellPainting;
			#endregion
			_cellErrorProvider = new ErrorProvider(this)
			{
				BlinkStyle = ErrorBlinkStyle.NeverBlink,
				Icon = Resources.warning_2099
			};
			new DataGridEditingCellValidatingBehaviour(_cellErrorProvider).AttachTo(parametersNDataGridView);
		}
		private void OnParametersDataGridViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header cells arrive with index -1 and are left alone.
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			if (parametersNDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
			{
				// Greys read-only text even when selected, so it still looks non-editable.
				e.CellStyle.ForeColor = Color.DarkGray;
				e.CellStyle.SelectionForeColor = Color.DarkGray;
			}
		}
		private static bool IsVariableDescriptorCell(DataGridViewCell cell)
		{
			return cell.ValueType == typeof(IVariableDescriptor);
		}
		/// <summary>
		/// Left empty, as are the next two members: the tree text is fixed at construction and
		/// nothing is reported as an error.
		/// </summary>
		public void UpdateTreeNodeText()
		{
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
			return _viewModel.GetModelInfo();
		}
		public ValidationResult ValidateData()
		{
			return ValidationResult.Success;
		}
		public void Commit()
		{
			// No open editor means nothing is pending.
			if (parametersNDataGridView.EditingControl == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(_cellErrorProvider.GetError(parametersNDataGridView.EditingControl)))
			{
				parametersNDataGridView.EndEdit();
			}
			else
			{
				// An editor showing an error has its value reverted first, so EndEdit only closes
				// the editor without committing the invalid text.
				parametersNDataGridView.CancelEdit();
				parametersNDataGridView.EndEdit();
			}
		}
		protected override void Dispose(bool disposing)
		{
			// Disposes the bindings and binding sources; the tree node is disposed by the Disposed
			// handler.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "определение компонентов")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
			nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
			attributesLabel = new System.Windows.Forms.Label();
			parameterNameLabel = new System.Windows.Forms.Label();
			nSplitter1 = new Nevron.UI.WinForm.Controls.NSplitter();
			parametersNDataGridView = new Nevron.UI.WinForm.Controls.NDataGridView();
			((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
			nuiPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(parametersNDataGridView)).BeginInit();
			SuspendLayout();
			// 
			// errorProvider1
			// 
			errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			errorProvider1.ContainerControl = this;
			// 
			// nuiPanel1
			// 
			nuiPanel1.AutoScroll = true;
			nuiPanel1.Controls.Add(attributesLabel);
			nuiPanel1.Controls.Add(parameterNameLabel);
			nuiPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.VerticalGradient;
			nuiPanel1.HScroll.Visible = false;
			nuiPanel1.Location = new System.Drawing.Point(3, 198);
			nuiPanel1.Name = "nuiPanel1";
			nuiPanel1.Padding = new System.Windows.Forms.Padding(4);
			nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.OpenXP;
			nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Depth;
			nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
			nuiPanel1.Size = new System.Drawing.Size(520, 84);
			nuiPanel1.TabIndex = 9;
			nuiPanel1.Text = "nuiPanel1";
			// 
			// attributesLabel
			// 
			attributesLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			attributesLabel.BackColor = System.Drawing.Color.Transparent;
			attributesLabel.Location = new System.Drawing.Point(3, 24);
			attributesLabel.Name = "attributesLabel";
			attributesLabel.Size = new System.Drawing.Size(510, 56);
			attributesLabel.TabIndex = 11;
			// 
			// parameterNameLabel
			// 
			parameterNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			parameterNameLabel.AutoEllipsis = true;
			parameterNameLabel.BackColor = System.Drawing.Color.Transparent;
			parameterNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			parameterNameLabel.Location = new System.Drawing.Point(3, 4);
			parameterNameLabel.Name = "parameterNameLabel";
			parameterNameLabel.Size = new System.Drawing.Size(510, 17);
			parameterNameLabel.TabIndex = 0;
			parameterNameLabel.Text = "Наименование параметра";
			// 
			// nSplitter1
			// 
			nSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			nSplitter1.Location = new System.Drawing.Point(3, 193);
			nSplitter1.MinimumSize = new System.Drawing.Size(34, 5);
			nSplitter1.Name = "nSplitter1";
			nSplitter1.Size = new System.Drawing.Size(520, 5);
			nSplitter1.TabIndex = 10;
			nSplitter1.TabStop = false;
			// 
			// parametersNDataGridView
			// 
			parametersNDataGridView.AllowUserToAddRows = false;
			parametersNDataGridView.AllowUserToDeleteRows = false;
			parametersNDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			parametersNDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			parametersNDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(225, 225, 225);
			parametersNDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			parametersNDataGridView.GridColor = System.Drawing.Color.FromArgb(180, 180, 180);
			parametersNDataGridView.Location = new System.Drawing.Point(3, 3);
			parametersNDataGridView.MultiSelect = false;
			parametersNDataGridView.Name = "parametersNDataGridView";
			parametersNDataGridView.RowHeadersVisible = false;
			parametersNDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			parametersNDataGridView.Size = new System.Drawing.Size(520, 190);
			parametersNDataGridView.TabIndex = 11;
			// 
			// ParameterListView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(parametersNDataGridView);
			Controls.Add(nSplitter1);
			Controls.Add(nuiPanel1);
			DoubleBuffered = true;
			Name = "ParameterListView";
			Padding = new System.Windows.Forms.Padding(3);
			Size = new System.Drawing.Size(526, 285);
			((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
			nuiPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(parametersNDataGridView)).EndInit();
			ResumeLayout(false);
		}
	}
}
