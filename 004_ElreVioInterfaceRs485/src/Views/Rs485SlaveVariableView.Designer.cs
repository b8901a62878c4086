using MVP;
using ElreVio.InterfaceRs485.Presenters;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElreVio.InterfaceRs485.Views
{
	public sealed class Rs485SlaveVariableView : Rs485BaseVariableView
	{
		private IContainer components;

		private NTextBox nameTextBox;

		private NTextBox registerTexBox;

		private NTextBox commentTextBox;

		private Label commentLabel;

		private NTextBox bitTextBox;

		private Label nameLabel;

		private NComboBox typeCombobox;

		private Label typeLabel;

		private Label registerLabel;

		private Label bitLabel;

		private ToolTip toolTip;

		private NUIPanel nuiPanel1;

		public Rs485SlaveVariableView()
		{
			InitializeComponent();
		}
        internal Rs485SlaveVariableView(Rs485VariablePresenter presenter) : base(presenter)
		{
			components = new Container();
            ErrorProvider errorProvider = new ErrorProvider(this){BlinkStyle = ErrorBlinkStyle.NeverBlink};
			InitializeComponent();
			FillTypeComboBox(typeCombobox, presenter.GetTypeVariableValues());
			BindingSource source = new BindingSource(components)
			{
				_presenter
			};
			nameTextBox.DataBindings.Add("Text", source, "NameVariable", true, DataSourceUpdateMode.OnPropertyChanged);
			commentTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => commentTextBox.Text), source, BaseViewModel.GetPropertyName(() => presenter.Comment));
			typeCombobox.DataBindings.Add("SelectedIndex", source, "TypeVariableSelectedIndex", false, DataSourceUpdateMode.OnPropertyChanged);
			registerTexBox.DataBindings.Add("Text", source, "Register", true, DataSourceUpdateMode.OnPropertyChanged);
			bitTextBox.DataBindings.Add("Text", source, "Bit", true, DataSourceUpdateMode.OnPropertyChanged);
			bitTextBox.DataBindings.Add(BaseViewModel.GetPropertyName(() => bitTextBox.Visible), source, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));
			bitLabel.DataBindings.Add(BaseViewModel.GetPropertyName(() => bitLabel.Visible), source, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));
            errorProvider.Icon = Resources.warning_2099;
            errorProvider.DataSource = source;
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
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Rs485SlaveVariableView));
			nameTextBox = new NTextBox();
			registerTexBox = new NTextBox();
			commentTextBox = new NTextBox();
			commentLabel = new Label();
			bitTextBox = new NTextBox();
			nameLabel = new Label();
			typeCombobox = new NComboBox();
			typeLabel = new Label();
			registerLabel = new Label();
			bitLabel = new Label();
			toolTip = new ToolTip(components);
			nuiPanel1 = new NUIPanel();
			nuiPanel1.SuspendLayout();
			SuspendLayout();

			resources.ApplyResources(nameTextBox, "nameTextBox");
			nameTextBox.Name = "nameTextBox";
			nameTextBox.Palette.BaseScheme = (ColorScheme)29;
			nameTextBox.Palette.BlendStyle = (BlendStyle)2;
			nameTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
			registerTexBox.InputMode = (TextBoxInputMode)1;
			resources.ApplyResources(registerTexBox, "registerTexBox");
			registerTexBox.Name = "registerTexBox";
			registerTexBox.Palette.BaseScheme = (ColorScheme)29;
			registerTexBox.Palette.BlendStyle = (BlendStyle)2;
			registerTexBox.Palette.Window = Color.FromArgb(245, 245, 245);
			resources.ApplyResources(commentTextBox, "commentTextBox");
			commentTextBox.Name = "commentTextBox";
			commentTextBox.Palette.BaseScheme = (ColorScheme)29;
			commentTextBox.Palette.BlendStyle = (BlendStyle)2;
			commentTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
			commentLabel.BackColor = Color.Transparent;
			resources.ApplyResources(commentLabel, "commentLabel");
			commentLabel.Name = "commentLabel";
			bitTextBox.InputMode = (TextBoxInputMode)1;
			resources.ApplyResources(bitTextBox, "bitTextBox");
			bitTextBox.Name = "bitTextBox";
			bitTextBox.Palette.BaseScheme = (ColorScheme)29;
			bitTextBox.Palette.BlendStyle = (BlendStyle)2;
			bitTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
			nameLabel.BackColor = Color.Transparent;
			resources.ApplyResources(nameLabel, "nameLabel");
			nameLabel.Name = "nameLabel";
            typeCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(typeCombobox, "typeCombobox");
			typeCombobox.Name = "typeCombobox";
            typeCombobox.Palette.BaseScheme = (ColorScheme)29;
            typeCombobox.Palette.BlendStyle = (BlendStyle)2;
            typeCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
            typeLabel.BackColor = Color.Transparent;
			resources.ApplyResources(typeLabel, "typeLabel");
			typeLabel.Name = "typeLabel";
			registerLabel.BackColor = Color.Transparent;
			resources.ApplyResources(registerLabel, "registerLabel");
			registerLabel.Name = "registerLabel";
			bitLabel.BackColor = Color.Transparent;
			resources.ApplyResources(bitLabel, "bitLabel");
			bitLabel.Name = "bitLabel";
			toolTip.AutomaticDelay = 100;
			toolTip.AutoPopDelay = 7000;
			toolTip.InitialDelay = 100;
			toolTip.ReshowDelay = 20;
			toolTip.ShowAlways = true;
			toolTip.ToolTipIcon = ToolTipIcon.Warning;
			nuiPanel1.Border.Style = (BorderStyle3D)1;
			nuiPanel1.Controls.Add(nameTextBox);
			nuiPanel1.Controls.Add(commentTextBox);
			nuiPanel1.Controls.Add(bitLabel);
			nuiPanel1.Controls.Add(commentLabel);
			nuiPanel1.Controls.Add(registerTexBox);
			nuiPanel1.Controls.Add(nameLabel);
			nuiPanel1.Controls.Add(typeCombobox);
			nuiPanel1.Controls.Add(bitTextBox);
			nuiPanel1.Controls.Add(registerLabel);
			nuiPanel1.Controls.Add(typeLabel);
			resources.ApplyResources(nuiPanel1, "nuiPanel1");
            nuiPanel1.FillInfo.Draw = false;
			nuiPanel1.Name = "nuiPanel1";
			nuiPanel1.Palette.BaseScheme = (ColorScheme)29;
			nuiPanel1.Palette.BlendStyle = (BlendStyle)2;
			nuiPanel1.Palette.Window = Color.FromArgb(245, 245, 245);
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.Transparent;
			Controls.Add(nuiPanel1);
			Name = "Rs485SlaveVariableView";
			nuiPanel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
