using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces.Properties;
using ElreVio.InterfaceRs485.Presenters;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElreVio.InterfaceRs485.Views
{
	public sealed class Rs485SlaveDeviceView : Rs485BaseDeviceView
	{
		private IContainer components;

		private Label nameLabel;

		private NTextBox nameTextBox;

		private Label floatLabel;

		private NCheckBox eldRegCheckBox;

		private NCheckBox eldByteCheckBox;

		private Label commentLabel;

		private Label eldRegEldLabel;

		private Label jrRegEldLabel;

		private Label eldRegEldByteLabel;

		private Label eldRegJrByteLabel;

		private Label jrRegEldByteLabel;

		private Label jrRegJrByteLabel;

		private Label eldRegJrLabel;

		private Label jrRegJrLabel;

		private NTextBox addressTextBox;

		private Label addressLabel;
        private System.Windows.Forms.Panel panel1;
        private NTextBox commentTextBox;
		private NLineControl nLineControl1;
		private NUIPanel nuiPanel1;

		public Rs485SlaveDeviceView()
		{
			InitializeComponent();
		}

		internal Rs485SlaveDeviceView(Rs485DevicePresenter presenter) : base(presenter,new Rs485SlaveVariableView(presenter.CreateVariablePresenter(VariableViewModel.Empty)))
		{
			components = new Container();
			InitializeComponent();
			nuiPanel1.Controls.Add(_toolBar);
			BindingSource source = new BindingSource(components)
			{
				presenter
			};
			nameTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => nameTextBox.Text), source, BaseViewModel.GetPropertyName(() => presenter.NameDevice), true);
			eldByteCheckBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldByteCheckBox.Checked), source, BaseViewModel.GetPropertyName(() => presenter.IsElderByteForward),false, DataSourceUpdateMode.OnPropertyChanged);
			eldRegCheckBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegCheckBox.Checked), source, BaseViewModel.GetPropertyName(() => presenter.IsElderRegForward), false, DataSourceUpdateMode.OnPropertyChanged);
			addressTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => addressTextBox.Text), source, BaseViewModel.GetPropertyName(() => presenter.Address), true);
			commentTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => commentTextBox.Text), source, BaseViewModel.GetPropertyName(() => presenter.Comment));
			DataBindings.Add(BaseViewModel.GetPropertyName(() => TreeNodeText), source, BaseViewModel.GetPropertyName(() => presenter.Title));
			eldRegEldByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegEldByteLabel.Text), source, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte1));
			eldRegJrByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegJrByteLabel.Text), source, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte2));
			jrRegEldByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegEldByteLabel.Text), source, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte3));
			jrRegJrByteLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegJrByteLabel.Text), source, BaseViewModel.GetPropertyName(() => presenter.TextRegisterByte4));
			eldRegEldLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegEldLabel.BackColor), source, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte1));
			eldRegJrLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => eldRegJrLabel.BackColor), source, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte2));
			jrRegEldLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegEldLabel.BackColor), source, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte3));
			jrRegJrLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => jrRegJrLabel.BackColor), source, BaseViewModel.GetPropertyName(() => presenter.ColorRegisterByte4));
            ErrorProvider errorProvider = new ErrorProvider(this)
            {
                Icon = Resources.warning_2099,
				DataSource = source
            };
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Rs485SlaveDeviceView));
			nameLabel = new Label();
			nameTextBox = new NTextBox();
			floatLabel = new Label();
			eldRegCheckBox = new NCheckBox();
			eldByteCheckBox = new NCheckBox();
			commentLabel = new Label();
			eldRegEldLabel = new Label();
			jrRegEldLabel = new Label();
			eldRegEldByteLabel = new Label();
			eldRegJrByteLabel = new Label();
			jrRegEldByteLabel = new Label();
			jrRegJrByteLabel = new Label();
			eldRegJrLabel = new Label();
			jrRegJrLabel = new Label();
			addressTextBox = new NTextBox();
			addressLabel = new Label();
            panel1 = new System.Windows.Forms.Panel();
            commentTextBox = new NTextBox();
            nLineControl1 = new NLineControl();
            nuiPanel1 = new NUIPanel();
            panel1.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(nameLabel, "nameLabel");
			nameLabel.Name = "nameLabel";
            resources.ApplyResources(nameTextBox, "nameTextBox");
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Palette.BaseScheme = (ColorScheme)29;
            nameTextBox.Palette.BlendStyle = (BlendStyle)2;
            nameTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
            resources.ApplyResources(floatLabel, "floatLabel");
			floatLabel.Name = "floatLabel";
            resources.ApplyResources(eldRegCheckBox, "eldRegCheckBox");
            eldRegCheckBox.ButtonProperties.BorderOffset = 2;
            eldRegCheckBox.Name = "eldRegCheckBox";
            resources.ApplyResources(eldByteCheckBox, "eldByteCheckBox");
            eldByteCheckBox.ButtonProperties.BorderOffset = 2;
            eldByteCheckBox.Name = "eldByteCheckBox";
            resources.ApplyResources(commentLabel, "commentLabel");
			commentLabel.Name = "commentLabel";
            eldRegEldLabel.BackColor = SystemColors.ActiveCaption;
            resources.ApplyResources(eldRegEldLabel, "eldRegEldLabel");
			eldRegEldLabel.Name = "eldRegEldLabel";
            jrRegEldLabel.BackColor = SystemColors.InactiveCaption;
            resources.ApplyResources(jrRegEldLabel, "jrRegEldLabel");
			jrRegEldLabel.Name = "jrRegEldLabel";
            resources.ApplyResources(eldRegEldByteLabel, "eldRegEldByteLabel");
			eldRegEldByteLabel.Name = "eldRegEldByteLabel";
            resources.ApplyResources(eldRegJrByteLabel, "eldRegJrByteLabel");
			eldRegJrByteLabel.Name = "eldRegJrByteLabel";
            resources.ApplyResources(jrRegEldByteLabel, "jrRegEldByteLabel");
			jrRegEldByteLabel.Name = "jrRegEldByteLabel";
            resources.ApplyResources(jrRegJrByteLabel, "jrRegJrByteLabel");
			jrRegJrByteLabel.Name = "jrRegJrByteLabel";
            eldRegJrLabel.BackColor = SystemColors.ActiveCaption;
            resources.ApplyResources(eldRegJrLabel, "eldRegJrLabel");
			eldRegJrLabel.Name = "eldRegJrLabel";
            jrRegJrLabel.BackColor = SystemColors.InactiveCaption;
            resources.ApplyResources(jrRegJrLabel, "jrRegJrLabel");
			jrRegJrLabel.Name = "jrRegJrLabel";
            resources.ApplyResources(addressTextBox, "addressTextBox");
            addressTextBox.Name = "addressTextBox";
            addressTextBox.Palette.BaseScheme = (ColorScheme)29;
            addressTextBox.Palette.BlendStyle = (BlendStyle)2;
            addressTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
            resources.ApplyResources(addressLabel, "addressLabel");
			addressLabel.Name = "addressLabel";
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(nameLabel);
            panel1.Controls.Add(nameTextBox);
            panel1.Controls.Add(floatLabel);
            panel1.Controls.Add(eldRegCheckBox);
            panel1.Controls.Add(eldByteCheckBox);
            panel1.Controls.Add(commentLabel);
            panel1.Controls.Add(eldRegEldLabel);
            panel1.Controls.Add(jrRegEldLabel);
            panel1.Controls.Add(eldRegEldByteLabel);
            panel1.Controls.Add(eldRegJrByteLabel);
            panel1.Controls.Add(jrRegEldByteLabel);
            panel1.Controls.Add(jrRegJrByteLabel);
            panel1.Controls.Add(eldRegJrLabel);
            panel1.Controls.Add(jrRegJrLabel);
            panel1.Controls.Add(addressTextBox);
            panel1.Controls.Add(addressLabel);
            panel1.Controls.Add(commentTextBox);
            panel1.Name = "panel1";
            resources.ApplyResources(commentTextBox, "commentTextBox");
            commentTextBox.Name = "commentTextBox";
            commentTextBox.Palette.BaseScheme = (ColorScheme)29;
            commentTextBox.Palette.BlendStyle = (BlendStyle)2;
            commentTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
            resources.ApplyResources(nLineControl1, "nLineControl1");
            nLineControl1.Name = "nLineControl1";
            nuiPanel1.Border.Style = (BorderStyle3D)1;
            resources.ApplyResources(nuiPanel1, "nuiPanel1");
            nuiPanel1.Name = "nuiPanel1";
            nuiPanel1.Palette.BaseScheme = (ColorScheme)29;
            nuiPanel1.Palette.BlendStyle = (BlendStyle)2;
            nuiPanel1.Palette.Window = Color.FromArgb(245, 245, 245);
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(nLineControl1);
            Controls.Add(nuiPanel1);
            Name = "Rs485SlaveDeviceView";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
		}
	}

}
