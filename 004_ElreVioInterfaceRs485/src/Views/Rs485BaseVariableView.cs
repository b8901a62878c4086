/*
 * Base user control for variable editors. It keeps the presenter handed in by a derived view and
 * fills type combo boxes from a type-to-text map. It also lets outside listeners veto a change of
 * selection through a cancellable event.
 */
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.General;
using Owen.ProgrammableRelay;
using MVP;
using ElreVio.InterfaceRs485.Presenters;
using System.Collections.Generic;
using System;

namespace ElreVio.InterfaceRs485.Views
{
	public class Rs485BaseVariableView : UserControl
	{

		protected bool _selected;
		protected Rs485VariablePresenter _presenter;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Raised by FireSelectionChanging before a selection flips, and a handler blocks the
		/// change by setting Canceled on the arguments.
		/// </summary>
		public event EventHandler<ActionEventArgs<bool>> SelectionChanging;

		internal Rs485VariablePresenter Presenter
		{
			get { return _presenter; }
		}

		protected Rs485BaseVariableView()
		{
			InitializeComponent();
		}

		protected Rs485BaseVariableView( Rs485VariablePresenter presenter)
			: this()
		{
			_presenter = presenter;
		}

		/// <summary>
		/// Each item's Tag carries the VariableType key and its Text the display string, in the
		/// dictionary's enumeration order.
		/// </summary>
		protected static void FillTypeComboBox( NComboBox comboBox, Dictionary<VariableType,string> variableTypes )
		{
			foreach( var keyValue in variableTypes )
			{
				comboBox.Items.Add( new NListBoxItem() {Tag = keyValue.Key, Text = keyValue.Value } );
			}
		}

		/// <summary>
		/// Returns true when nobody is subscribed or no handler cancelled, so a single handler
		/// setting Canceled makes it return false.
		/// </summary>
		protected bool FireSelectionChanging( bool newValue )
		{
			if( this.SelectionChanging != null )
			{
				ActionEventArgs<bool> args = new ActionEventArgs<bool>( newValue );
				this.SelectionChanging( this, args );
				return !args.Canceled;
			}
			return true;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}


	}
}
