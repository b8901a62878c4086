/*
 * Shows one 16-point discrete module as a node container: a tree node, a text label above the
 * content, a slot selector and a status-variable field. A combo box and a text box are bound to
 * the presenter, events from the presenter refresh the slot list or move the node, and the status
 * button hands variable choice to the presenter. Disposing the view also disposes the label above
 * it and the presenter. Validation always passes, and reading the model from parameters is a
 * no-op.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using ElreVio.DeviceModules.Presenters;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.DeviceModules.Views
{
	public partial class MxD16View : UserControl, INodeContainer
	{
		/// <summary>
		/// Builds only the child controls; on this path _presenter, _root and _topControl stay
		/// null.
		/// </summary>
		public MxD16View( )
		{
			InitializeComponent( );
		}

		#region Constructors

		internal MxD16View( DeviceModulePresenter presenter )
			: this( )
		{
			// The BindingSource below is added to this container, and the designer's Dispose
			// disposes the container.
			components = new Container( );

			_presenter = presenter;
			// The node starts with no commands, and the presenter's base context commands are
			// added right after.
			_root = new TreeNodeEx( this, new NCommand[ 0 ] ) { Text = presenter.GetTreeNodeTitle(  ) };
			_root.ContextCommands.AddRange( presenter.GetBaseContextMenuCommands( _root ) );
			_topControl = new NRichTextLabel( ) { Dock = DockStyle.Fill };
			_topControl.ShadowInfo.Draw = false;
			_topControl.Item.ContentAlign = System.Drawing.ContentAlignment.TopLeft;
			_topControl.Item.Padding = new NPadding( 5 );
			_topControl.FillInfo.FillStyle = FillStyle.Color;
			_topControl.FillInfo.Color = NSkinManager.Instance.Skin.Palette.Control;
			_topControl.StrokeInfo.Draw = false;
		
			// The presenter is the binding source's only item, so both bindings read and write its
			// properties.
			BindingSource bindingSource = new BindingSource( components ) { presenter };

			// SelectedIndex is bound straight to SlotNumber, so the slot value equals the list
			// position; each new selection is written back at once.
			slotNumCombobox.DataBindings.Add(
				BaseViewModel.GetPropertyName( ( ) => slotNumCombobox.SelectedIndex ),
				bindingSource,
				BaseViewModel.GetPropertyName( ( ) => presenter.SlotNumber ), false, DataSourceUpdateMode.OnPropertyChanged );
			statusVarTextBox.DataBindings.Add(
				BaseViewModel.GetPropertyName( ( ) => statusVarTextBox.Text ),
				bindingSource,
				BaseViewModel.GetPropertyName( ( ) => presenter.StatusVariableName ), false, DataSourceUpdateMode.OnPropertyChanged );
			slotNumCombobox.Items.AddRange( presenter.GetSlotNumberItemCollection( ) );

			// The presenter gets the root node so that it can reposition it when the slot changes.
			presenter.SlotNumberChanging += ( sender, newSlotNumber ) =>
			{
				presenter.SetSlotNumber( _root, ( int ) newSlotNumber );
			};
			// The list is rebuilt from scratch whenever the presenter reports that the available
			// slots changed.
			presenter.SlotNumberItemCollectionChanged += ( o, args ) =>
			{
				slotNumCombobox.Items.Clear( );
				slotNumCombobox.Items.AddRange( presenter.GetSlotNumberItemCollection( ) );
			};
			// The label above the content is not in Controls, so it is disposed here along with
			// the presenter.
			Disposed += ( sender, args ) =>
			{
				_topControl.Dispose( );
				presenter.Dispose( );
			};
			statusButton.Click += ( o, args ) =>
			{
				presenter.OnStatusVariableSelect( );
			};
		}
		#endregion
		#region Interface INodeContainer

		public Control TopControl
		{
			get
			{
				return _topControl;
			}
		}

		public Control Content
		{
			get
			{
				return this;
			}
		}
		#endregion

		#region Interface INodeContainer

		public void UpdateTreeNodeText( )
		{
			_root.Text = _presenter.GetTreeNodeTitle( );
		}

		public NTreeNode GetTreeNode( )
		{
			return _root;
		}

		public IModelInfo GetModelInfo( )
		{
			return _presenter.Model;
		}

		/// <summary>
		/// The view itself adds no checks, so it always reports success.
		/// </summary>
		public ValidationResult ValidateData( )
		{
			return ValidationResult.Success;
		}

		/// <summary>
		/// The model has no device parameters (GetDeviceParameters yields none), so nothing is read.
		/// </summary>
		public void UpdateModelFromParameters( out string errorString )
		{
			errorString = string.Empty;
		}
		#endregion

		#region Fields

		private readonly DeviceModulePresenter _presenter;
		private readonly NRichTextLabel _topControl;
		private readonly TreeNodeEx _root;
		#endregion
	}
}
