using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.DeviceModules.Views
{
	partial class MxD16View
	{
		#region Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( MxD16View ) );
			this.statusVarTextBox = new Nevron.UI.WinForm.Controls.NTextBox( );
			this.statusButton = new Nevron.UI.WinForm.Controls.NButton( );
			this.statusLabel = new System.Windows.Forms.Label( );
			this.slotNumLabel = new System.Windows.Forms.Label( );
			this.slotNumCombobox = new Nevron.UI.WinForm.Controls.NComboBox( );
			this.SuspendLayout( );
			// 
			// statusVarTextBox
			// 
			resources.ApplyResources( this.statusVarTextBox, "statusVarTextBox" );
			this.statusVarTextBox.Name = "statusVarTextBox";
			this.statusVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Silver;
			this.statusVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2010_Scheme;
			this.statusVarTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.statusVarTextBox.ReadOnly = true;
			// 
			// statusButton
			// 
			resources.ApplyResources( this.statusButton, "statusButton" );
			this.statusButton.Name = "statusButton";
			// 
			// statusLabel
			// 
			resources.ApplyResources( this.statusLabel, "statusLabel" );
			this.statusLabel.Name = "statusLabel";
			// 
			// slotNumLabel
			// 
			resources.ApplyResources( this.slotNumLabel, "slotNumLabel" );
			this.slotNumLabel.Name = "slotNumLabel";
			// 
			// slotNumCombobox
			// 
			this.slotNumCombobox.ListProperties.ColumnOnLeft = false;
			resources.ApplyResources( this.slotNumCombobox, "slotNumCombobox" );
			this.slotNumCombobox.Name = "slotNumCombobox";
			this.slotNumCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Office2010Silver;
			this.slotNumCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2010_Scheme;
			this.slotNumCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// MxD16View
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.slotNumLabel );
			this.Controls.Add( this.slotNumCombobox );
			this.Controls.Add( this.statusVarTextBox );
			this.Controls.Add( this.statusButton );
			this.Controls.Add( this.statusLabel );
			this.Name = "MxD16View";
			this.ResumeLayout( false );

		}

		#endregion

		#endregion
		#region Fields

		private IContainer components = null;
		private NTextBox statusVarTextBox;
		private NButton statusButton;
		private Label statusLabel;
		private Label slotNumLabel;
		private NComboBox slotNumCombobox;
		#endregion
	}
}
