/*
 * Editor view for a master device on an RS-485 line. All of its fields, labels and the tree node
 * caption are bound to one presenter through a shared BindingSource. An ErrorProvider reads
 * validation errors from that same source, and the two select buttons hand variable selection to
 * the presenter. The parameterless constructor only builds the controls and wires no presenter.
 */
#region Using directives
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Properties;
using MVP;
using ElreVio.InterfaceRs485.Presenters;

#endregion

namespace ElreVio.InterfaceRs485.Views
{
	/// <summary>
	/// The base class gets a master variable view built around a presenter for an empty variable
	/// model.
	/// </summary>
	public sealed class Rs485MasterDeviceView : Rs485BaseDeviceView
	{
		#region Constructors
		/// <summary>
		/// Only creates the controls, so no bindings, error provider or button handlers exist on a
		/// view made this way.
		/// </summary>
		public Rs485MasterDeviceView():base()
		{
			InitializeComponent();
		}

		internal Rs485MasterDeviceView(Rs485DevicePresenter presenter)
			:
			base( presenter, new Rs485MasterVariableView(presenter.CreateVariablePresenter(VariableViewModel.Empty)))
		{
			// InitializeComponent here never assigns components, so it is created first. The
			// BindingSource below is registered in it and disposed with the view.
			this.components = new System.ComponentModel.Container();
			
			InitializeComponent();

			// The toolbar comes from the base class and can only be added once InitializeComponent
			// has created nuiPanel1.
			this.nuiPanel1.Controls.Add( this._toolBar );
			
			this.panel1.SetDoubleBuffered( true );
			
			// A single BindingSource wraps the presenter, and every binding plus the ErrorProvider
			// share it, so all of them track the same item.
			BindingSource bs = new BindingSource(this.components);
			bs.Add( presenter );

			// GetPropertyName turns each lambda into a property name string. Passing true enables
			// formatting, so text is converted to and from the presenter property's type.
			this.nameTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>nameTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.NameDevice), true);
			
			// With OnPropertyChanged the presenter receives each click at once, instead of waiting
			// for the default OnValidation.
			this.eldByteCheckBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>eldByteCheckBox.Checked), bs, BaseViewModel.GetPropertyName(()=>presenter.IsElderByteForward), false, DataSourceUpdateMode.OnPropertyChanged);
			
			this.eldRegCheckBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>eldRegCheckBox.Checked), bs, BaseViewModel.GetPropertyName(()=>presenter.IsElderRegForward), false, DataSourceUpdateMode.OnPropertyChanged);

			this.addressTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>addressTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.Address), true);

			// Bound without the formatting flag and with the default OnValidation update mode.
			this.commentTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>commentTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.Comment));

			this.pollingTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>pollingTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.Polling), true);
			this.timeoutTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>timeoutTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.TimeOut),true);
			this.attemptsTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>attemptsTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.Attemps), true);

			
			// Both descriptor boxes are read-only (set in InitializeComponent), so they only
			// display what the presenter holds. They change through the select buttons wired
			// below.
			this.statusVarTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>statusVarTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.StatusVariableDescriptor));			
			this.enablePVarTextBox.DataBindings.Add( BaseViewModel.GetPropertyName(()=>enablePVarTextBox.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.EnablePollingVariableDescriptor));			
			
			// The control's own TreeNodeText follows the presenter's Title, so the caption updates
			// whenever Title raises a change.
			this.DataBindings.Add( BaseViewModel.GetPropertyName(()=>TreeNodeText), bs, BaseViewModel.GetPropertyName(()=>presenter.Title));

			this.eldRegEldByteLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.eldRegEldByteLabel.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.TextRegisterByte1));
			this.eldRegJrByteLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.eldRegJrByteLabel.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.TextRegisterByte2));
			this.jrRegEldByteLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.jrRegEldByteLabel.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.TextRegisterByte3));
			this.jrRegJrByteLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.jrRegJrByteLabel.Text), bs, BaseViewModel.GetPropertyName(()=>presenter.TextRegisterByte4));

			// Once bound, these replace the ActiveCaption/InactiveCaption back colors set in
			// InitializeComponent with the presenter's colors.
			this.eldRegEldLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.eldRegEldLabel.BackColor), bs, BaseViewModel.GetPropertyName(()=>presenter.ColorRegisterByte1));
			this.eldRegJrLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.eldRegJrLabel.BackColor), bs, BaseViewModel.GetPropertyName(()=>presenter.ColorRegisterByte2));
			this.jrRegEldLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.jrRegEldLabel.BackColor), bs, BaseViewModel.GetPropertyName(()=>presenter.ColorRegisterByte3));
			this.jrRegJrLabel.DataBindings.Add( BaseViewModel.GetPropertyName(()=>this.jrRegJrLabel.BackColor), bs, BaseViewModel.GetPropertyName(()=>presenter.ColorRegisterByte4));

			// With DataSource set to the BindingSource, the provider shows the warning icon beside
			// a bound control whose member reports an error through IDataErrorInfo.
			ErrorProvider errorProvider = new ErrorProvider(this);
			errorProvider.Icon = Resources.warning_2099;
			errorProvider.DataSource = bs;
			
			// Clicks go straight to the presenter. The descriptor text boxes above reflect the
			// outcome only through their bindings.
			this.enablePButton.Click += (object e, EventArgs m)=>
			{
				presenter.SelectPollingVariable();
			};
			
			this.statusButton.Click += (object e, EventArgs m)=>
			{
				presenter.SelectStatusVariable();
			};

		}
		
		#endregion

		#region Fields

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label nameLabel;
		private NTextBox nameTextBox;
		private System.Windows.Forms.Label floatLabel;
		private NCheckBox eldRegCheckBox;
		private NCheckBox eldByteCheckBox;
		private System.Windows.Forms.Label commentLabel;
		private System.Windows.Forms.Label eldRegEldLabel;
		private System.Windows.Forms.Label jrRegEldLabel;
		private System.Windows.Forms.Label eldRegEldByteLabel;
		private System.Windows.Forms.Label eldRegJrByteLabel;
		private System.Windows.Forms.Label jrRegEldByteLabel;
		private System.Windows.Forms.Label jrRegJrByteLabel;
		private System.Windows.Forms.Label eldRegJrLabel;
		private System.Windows.Forms.Label jrRegJrLabel;
		private NTextBox addressTextBox;
		private System.Windows.Forms.Label addressLabel;
		private System.Windows.Forms.Label pollingLabel;
		private NTextBox pollingTextBox;
		private System.Windows.Forms.Label timeoutLabel;
		private NTextBox timeoutTextBox;
		private System.Windows.Forms.Label attemptsLabel;
		private NTextBox attemptsTextBox;
		private NTextBox commentTextBox;
		private NLineControl nLineControl1;
		private NUIPanel nuiPanel1;
		private NButton enablePButton;
		private System.Windows.Forms.Label enablePLabel;
		private NButton statusButton;
		private System.Windows.Forms.Label statusLabel;
		private NTextBox enablePVarTextBox;
		private NTextBox statusVarTextBox;
		#endregion


		#region Methods

		/// <summary>
		/// components stays null when the parameterless constructor was used, hence the null check.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates every control and applies layout and texts from the resource file. It must run
		/// before any binding or Controls.Add in the presenter constructor, because those controls
		/// do not exist until now.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rs485MasterDeviceView));
			this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
			this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.enablePVarTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.statusVarTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.enablePButton = new Nevron.UI.WinForm.Controls.NButton();
			this.enablePLabel = new System.Windows.Forms.Label();
			this.statusButton = new Nevron.UI.WinForm.Controls.NButton();
			this.statusLabel = new System.Windows.Forms.Label();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.floatLabel = new System.Windows.Forms.Label();
			this.eldRegCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
			this.eldByteCheckBox = new Nevron.UI.WinForm.Controls.NCheckBox();
			this.commentLabel = new System.Windows.Forms.Label();
			this.eldRegEldLabel = new System.Windows.Forms.Label();
			this.jrRegEldLabel = new System.Windows.Forms.Label();
			this.eldRegEldByteLabel = new System.Windows.Forms.Label();
			this.eldRegJrByteLabel = new System.Windows.Forms.Label();
			this.jrRegEldByteLabel = new System.Windows.Forms.Label();
			this.jrRegJrByteLabel = new System.Windows.Forms.Label();
			this.eldRegJrLabel = new System.Windows.Forms.Label();
			this.jrRegJrLabel = new System.Windows.Forms.Label();
			this.addressTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.addressLabel = new System.Windows.Forms.Label();
			this.pollingLabel = new System.Windows.Forms.Label();
			this.pollingTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.timeoutLabel = new System.Windows.Forms.Label();
			this.timeoutTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.attemptsLabel = new System.Windows.Forms.Label();
			this.attemptsTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// nuiPanel1
			// 
			this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Flat;
			resources.ApplyResources(this.nuiPanel1, "nuiPanel1");
			this.nuiPanel1.FillInfo.Color = System.Drawing.Color.White;
			this.nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
			this.nuiPanel1.Name = "nuiPanel1";
			this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// nLineControl1
			// 
			resources.ApplyResources(this.nLineControl1, "nLineControl1");
			this.nLineControl1.Name = "nLineControl1";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.enablePVarTextBox);
			this.panel1.Controls.Add(this.statusVarTextBox);
			this.panel1.Controls.Add(this.enablePButton);
			this.panel1.Controls.Add(this.enablePLabel);
			this.panel1.Controls.Add(this.statusButton);
			this.panel1.Controls.Add(this.statusLabel);
			this.panel1.Controls.Add(this.nameLabel);
			this.panel1.Controls.Add(this.nameTextBox);
			this.panel1.Controls.Add(this.floatLabel);
			this.panel1.Controls.Add(this.eldRegCheckBox);
			this.panel1.Controls.Add(this.eldByteCheckBox);
			this.panel1.Controls.Add(this.commentLabel);
			this.panel1.Controls.Add(this.eldRegEldLabel);
			this.panel1.Controls.Add(this.jrRegEldLabel);
			this.panel1.Controls.Add(this.eldRegEldByteLabel);
			this.panel1.Controls.Add(this.eldRegJrByteLabel);
			this.panel1.Controls.Add(this.jrRegEldByteLabel);
			this.panel1.Controls.Add(this.jrRegJrByteLabel);
			this.panel1.Controls.Add(this.eldRegJrLabel);
			this.panel1.Controls.Add(this.jrRegJrLabel);
			this.panel1.Controls.Add(this.addressTextBox);
			this.panel1.Controls.Add(this.addressLabel);
			this.panel1.Controls.Add(this.pollingLabel);
			this.panel1.Controls.Add(this.pollingTextBox);
			this.panel1.Controls.Add(this.timeoutLabel);
			this.panel1.Controls.Add(this.timeoutTextBox);
			this.panel1.Controls.Add(this.attemptsLabel);
			this.panel1.Controls.Add(this.attemptsTextBox);
			this.panel1.Controls.Add(this.commentTextBox);
			this.panel1.Name = "panel1";
			// 
			// enablePVarTextBox
			// 
			resources.ApplyResources(this.enablePVarTextBox, "enablePVarTextBox");
			this.enablePVarTextBox.Name = "enablePVarTextBox";
			this.enablePVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.enablePVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.enablePVarTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.enablePVarTextBox.ReadOnly = true;
			// 
			// statusVarTextBox
			// 
			resources.ApplyResources(this.statusVarTextBox, "statusVarTextBox");
			this.statusVarTextBox.Name = "statusVarTextBox";
			this.statusVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.statusVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.statusVarTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			this.statusVarTextBox.ReadOnly = true;
			// 
			// enablePButton
			// 
			resources.ApplyResources(this.enablePButton, "enablePButton");
			this.enablePButton.Name = "enablePButton";
			// 
			// enablePLabel
			// 
			resources.ApplyResources(this.enablePLabel, "enablePLabel");
			this.enablePLabel.Name = "enablePLabel";
			// 
			// statusButton
			// 
			resources.ApplyResources(this.statusButton, "statusButton");
			this.statusButton.Name = "statusButton";
			// 
			// statusLabel
			// 
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Name = "statusLabel";
			// 
			// nameLabel
			// 
			resources.ApplyResources(this.nameLabel, "nameLabel");
			this.nameLabel.Name = "nameLabel";
			// 
			// nameTextBox
			// 
			resources.ApplyResources(this.nameTextBox, "nameTextBox");
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.nameTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// floatLabel
			// 
			resources.ApplyResources(this.floatLabel, "floatLabel");
			this.floatLabel.Name = "floatLabel";
			// 
			// eldRegCheckBox
			// 
			resources.ApplyResources(this.eldRegCheckBox, "eldRegCheckBox");
			this.eldRegCheckBox.ButtonProperties.BorderOffset = 2;
			this.eldRegCheckBox.Name = "eldRegCheckBox";
			// 
			// eldByteCheckBox
			// 
			resources.ApplyResources(this.eldByteCheckBox, "eldByteCheckBox");
			this.eldByteCheckBox.ButtonProperties.BorderOffset = 2;
			this.eldByteCheckBox.Name = "eldByteCheckBox";
			// 
			// commentLabel
			// 
			resources.ApplyResources(this.commentLabel, "commentLabel");
			this.commentLabel.Name = "commentLabel";
			// 
			// eldRegEldLabel
			// 
			this.eldRegEldLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			resources.ApplyResources(this.eldRegEldLabel, "eldRegEldLabel");
			this.eldRegEldLabel.Name = "eldRegEldLabel";
			// 
			// jrRegEldLabel
			// 
			this.jrRegEldLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			resources.ApplyResources(this.jrRegEldLabel, "jrRegEldLabel");
			this.jrRegEldLabel.Name = "jrRegEldLabel";
			// 
			// eldRegEldByteLabel
			// 
			resources.ApplyResources(this.eldRegEldByteLabel, "eldRegEldByteLabel");
			this.eldRegEldByteLabel.Name = "eldRegEldByteLabel";
			// 
			// eldRegJrByteLabel
			// 
			resources.ApplyResources(this.eldRegJrByteLabel, "eldRegJrByteLabel");
			this.eldRegJrByteLabel.Name = "eldRegJrByteLabel";
			// 
			// jrRegEldByteLabel
			// 
			resources.ApplyResources(this.jrRegEldByteLabel, "jrRegEldByteLabel");
			this.jrRegEldByteLabel.Name = "jrRegEldByteLabel";
			// 
			// jrRegJrByteLabel
			// 
			resources.ApplyResources(this.jrRegJrByteLabel, "jrRegJrByteLabel");
			this.jrRegJrByteLabel.Name = "jrRegJrByteLabel";
			// 
			// eldRegJrLabel
			// 
			this.eldRegJrLabel.BackColor = System.Drawing.SystemColors.ActiveCaption;
			resources.ApplyResources(this.eldRegJrLabel, "eldRegJrLabel");
			this.eldRegJrLabel.Name = "eldRegJrLabel";
			// 
			// jrRegJrLabel
			// 
			this.jrRegJrLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			resources.ApplyResources(this.jrRegJrLabel, "jrRegJrLabel");
			this.jrRegJrLabel.Name = "jrRegJrLabel";
			// 
			// addressTextBox
			// 
			resources.ApplyResources(this.addressTextBox, "addressTextBox");
			this.addressTextBox.Name = "addressTextBox";
			this.addressTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.addressTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.addressTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// addressLabel
			// 
			resources.ApplyResources(this.addressLabel, "addressLabel");
			this.addressLabel.Name = "addressLabel";
			// 
			// pollingLabel
			// 
			resources.ApplyResources(this.pollingLabel, "pollingLabel");
			this.pollingLabel.Name = "pollingLabel";
			// 
			// pollingTextBox
			// 
			resources.ApplyResources(this.pollingTextBox, "pollingTextBox");
			this.pollingTextBox.Name = "pollingTextBox";
			this.pollingTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.pollingTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.pollingTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// timeoutLabel
			// 
			resources.ApplyResources(this.timeoutLabel, "timeoutLabel");
			this.timeoutLabel.Name = "timeoutLabel";
			// 
			// timeoutTextBox
			// 
			resources.ApplyResources(this.timeoutTextBox, "timeoutTextBox");
			this.timeoutTextBox.Name = "timeoutTextBox";
			this.timeoutTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.timeoutTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.timeoutTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// attemptsLabel
			// 
			resources.ApplyResources(this.attemptsLabel, "attemptsLabel");
			this.attemptsLabel.Name = "attemptsLabel";
			// 
			// attemptsTextBox
			// 
			resources.ApplyResources(this.attemptsTextBox, "attemptsTextBox");
			this.attemptsTextBox.Name = "attemptsTextBox";
			this.attemptsTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.attemptsTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.attemptsTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// commentTextBox
			// 
			resources.ApplyResources(this.commentTextBox, "commentTextBox");
			this.commentTextBox.Name = "commentTextBox";
			this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.WindowsXPSilver;
			this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Light;
			this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
			// 
			// Rs485MasterDeviceView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.nLineControl1);
			this.Controls.Add(this.nuiPanel1);
			this.Name = "Rs485MasterDeviceView";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
