/*
 * Edits one slave device's settings through controls that are all bound to a single BindingSource
 * holding a SlaveDeviceTopViewModel. The constructor wires every binding once, and
 * SetDeviceViewModel later refills the interface list and swaps the data source. Text fields reach
 * the view model on validation, which Enter triggers through ProcessCmdKey. Combo boxes and check
 * boxes push each change straight away, and a bindable property shows or hides the Ethernet
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Presentation.Adapters;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Properties;

namespace MasterModbus.Presentation.Details.Views
{
    public class SlaveDeviceTopView : UserControl, MVP.IBindableView<SlaveDeviceTopViewModel>
    {
        private IContainer components;
        /// <summary>
        /// This one source feeds every binding and errorProvider1, so replacing its DataSource
        /// points them all at the new view model at once.
        /// </summary>
        private readonly BindingSource _bindingSource;

        /// <summary>
        /// Null until SetDeviceViewModel has run.
        /// </summary>
        public SlaveDeviceTopViewModel DeviceViewModel => _bindingSource.DataSource as SlaveDeviceTopViewModel;

        public void SetDeviceViewModel(SlaveDeviceTopViewModel value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // The items are refilled before the data source changes, so the bound
            // InterfacesSelectedIndex selects from the new device's list and not from the previous
            // one.
            nComboBox1.Items.Clear();
            nComboBox1.Items.AddRange(value.InterfaceItems.Values);

            _bindingSource.DataSource = value;
            _bindingSource.ResetBindings(false);
        }

        [Bindable(true)]
        public bool AreEthernetItemsVisible
        {
            get => _areEthernetItemsVisible;
            set
            {
                // The field and the designer both start hidden, so the four controls stay hidden
                // until a true value arrives.
                if (_areEthernetItemsVisible == value)
                {
                    return;
                }

                _areEthernetItemsVisible = value;

                label10.Visible = value;
                nTextBox3.Visible = value;
                label9.Visible = value;
                nTextBox2.Visible = value;
            }
        }

        public SlaveDeviceTopView()
        {
            InitializeComponent();
            // _bindingSource is created inside this container, so Dispose releases it together
            // with the container.
            components = new Container();
            _bindingSource = new BindingSource(components);
            nTextBox1.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.DeviceName));
            nComboBox1.DataBindings.Add("SelectedIndex", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.InterfacesSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
            // ItemsSource is bound before SelectedIndex on the same combo box, so the list is in
            // place when the index is applied.
            nComboBox2.DataBindings.Add("ItemsSource", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.ProtocolItems), false, DataSourceUpdateMode.OnPropertyChanged);
            nComboBox2.DataBindings.Add("SelectedIndex", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.ProtocolSelectedIndex), false, DataSourceUpdateMode.OnPropertyChanged);
            nTextBox3.DataBindings.Add("Text", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.IpAddress));
            nTextBox2.DataBindings.Add("Text", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.Port));
            // These text bindings use the default update mode, so typed values reach the view
            // model only when the control validates.
            nTextBox4.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Address));
            nTextBox6.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.AttemptCount));
            nTextBox5.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.ResponseTimeout));
            nTextBox7.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Comment));
            eldRegEldLabel.DataBindings.Add("BackColor", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte1Color));
            eldRegJrLabel.DataBindings.Add("BackColor", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte2Color));
            jrRegEldLabel.DataBindings.Add("BackColor", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte3Color));
            jrRegJrLabel.DataBindings.Add("BackColor", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte4Color));
            // Unlike the text boxes, the check boxes commit to the view model on every change
            // instead of waiting for validation.
            nCheckBox2.DataBindings.Add("Checked", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.IsElderRegisterForward), false, DataSourceUpdateMode.OnPropertyChanged);
            nCheckBox1.DataBindings.Add("Checked", _bindingSource,
                    nameof(SlaveDeviceTopViewModel.IsElderByteForward), false, DataSourceUpdateMode.OnPropertyChanged);
            eldRegEldByteLabel.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte1Text));
            eldRegJrByteLabel.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte2Text));
            jrRegEldByteLabel.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte3Text));
            jrRegJrByteLabel.DataBindings.Add("Text", _bindingSource, nameof(SlaveDeviceTopViewModel.Byte4Text));
            // Binds this control's own property, whose setter shows or hides the IP address and
            // port inputs together with their labels.
            DataBindings.Add(nameof(AreEthernetItemsVisible), _bindingSource,
                    nameof(SlaveDeviceTopViewModel.AreEthernetItemsVisible), false, DataSourceUpdateMode.OnPropertyChanged);

            errorProvider1.Icon = Resources.warning_2099;
            // Once its DataSource is set, the ErrorProvider shows the errors that the bound object
            // reports for each bound member.
            errorProvider1.DataSource = _bindingSource;
            _bindingSource.FollowViewModel(errorProvider1, this);
        }

        /// <summary>
        /// Enter commits pending text edits by validating the control and is then consumed. The
        /// exception is a multiline text box, which keeps Enter for new lines. When the active
        /// control is not a text box at all, Enter is still consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                var textBox = ActiveControl as TextBoxBase;

                if (!(textBox?.Multiline ?? false))
                {
                    Validate(true);

                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Code generated by the Visual Designer

        /// <summary>
        /// In the designer layout, nTextBox2, nTextBox3, label9 and label10 start hidden, which
        /// matches the false default of _areEthernetItemsVisible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SlaveDeviceTopView));
            this.label1 = new System.Windows.Forms.Label();
            this.nTextBox1 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nTextBox4 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nTextBox5 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nTextBox6 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nTextBox7 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.nComboBox1 = new Nevron.UI.WinForm.Controls.NComboBox();
            this.nComboBox2 = new ItemsBindingNComboBox<string>();
            this.nCheckBox1 = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.nCheckBox2 = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.eldRegEldLabel = new System.Windows.Forms.Label();
            this.jrRegEldLabel = new System.Windows.Forms.Label();
            this.eldRegEldByteLabel = new System.Windows.Forms.Label();
            this.eldRegJrByteLabel = new System.Windows.Forms.Label();
            this.jrRegEldByteLabel = new System.Windows.Forms.Label();
            this.jrRegJrByteLabel = new System.Windows.Forms.Label();
            this.eldRegJrLabel = new System.Windows.Forms.Label();
            this.jrRegJrLabel = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.nTextBox2 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.nTextBox3 = new Nevron.UI.WinForm.Controls.NTextBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // nTextBox1
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox1, ((int)(resources.GetObject("nTextBox1.IconPadding"))));
            resources.ApplyResources(this.nTextBox1, "nTextBox1");
            this.nTextBox1.Name = "nTextBox1";
            this.nTextBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nTextBox4
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox4, ((int)(resources.GetObject("nTextBox4.IconPadding"))));
            resources.ApplyResources(this.nTextBox4, "nTextBox4");
            this.nTextBox4.Name = "nTextBox4";
            this.nTextBox4.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox4.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox4.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // nTextBox5
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox5, ((int)(resources.GetObject("nTextBox5.IconPadding"))));
            resources.ApplyResources(this.nTextBox5, "nTextBox5");
            this.nTextBox5.Name = "nTextBox5";
            this.nTextBox5.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox5.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox5.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // nTextBox6
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox6, ((int)(resources.GetObject("nTextBox6.IconPadding"))));
            resources.ApplyResources(this.nTextBox6, "nTextBox6");
            this.nTextBox6.Name = "nTextBox6";
            this.nTextBox6.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox6.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox6.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // nTextBox7
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox7, ((int)(resources.GetObject("nTextBox7.IconPadding"))));
            resources.ApplyResources(this.nTextBox7, "nTextBox7");
            this.nTextBox7.Name = "nTextBox7";
            this.nTextBox7.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox7.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox7.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nTextBox7.Size = new System.Drawing.Size(349, 30);
            // 
            // nComboBox1
            // 
            this.errorProvider1.SetIconPadding(this.nComboBox1, ((int)(resources.GetObject("nComboBox1.IconPadding"))));
            this.nComboBox1.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.nComboBox1, "nComboBox1");
            this.nComboBox1.Name = "nComboBox1";
            this.nComboBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nComboBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nComboBox1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // nComboBox2
            // 
            this.errorProvider1.SetIconPadding(this.nComboBox2, ((int)(resources.GetObject("nComboBox2.IconPadding"))));
            this.nComboBox2.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.nComboBox2, "nComboBox2");
            this.nComboBox2.Name = "nComboBox2";
            this.nComboBox2.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nComboBox2.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nComboBox2.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // nCheckBox1
            // 
            this.nCheckBox1.ButtonProperties.BorderOffset = 2;
            resources.ApplyResources(this.nCheckBox1, "nCheckBox1");
            this.nCheckBox1.Name = "nCheckBox1";
            // 
            // nCheckBox2
            // 
            this.nCheckBox2.ButtonProperties.BorderOffset = 2;
            resources.ApplyResources(this.nCheckBox2, "nCheckBox2");
            this.nCheckBox2.Name = "nCheckBox2";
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
            // errorProvider1
            // 
            this.errorProvider1.BlinkRate = 0;
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorProvider1.ContainerControl = this;
            // 
            // nTextBox2
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox2, ((int)(resources.GetObject("nTextBox2.IconPadding"))));
            resources.ApplyResources(this.nTextBox2, "nTextBox2");
            this.nTextBox2.Visible = false;
            this.nTextBox2.Name = "nTextBox2";
            this.nTextBox2.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox2.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox2.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Visible = false;
            this.label9.Name = "label9";
            // 
            // nTextBox3
            // 
            this.errorProvider1.SetIconPadding(this.nTextBox3, ((int)(resources.GetObject("nTextBox3.IconPadding"))));
            resources.ApplyResources(this.nTextBox3, "nTextBox3");
            this.nTextBox3.Visible = false;
            this.nTextBox3.Name = "nTextBox3";
            this.nTextBox3.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Gray;
            this.nTextBox3.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            this.nTextBox3.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Visible = false;
            this.label10.Name = "label10";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nTextBox3);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.nTextBox2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.eldRegEldLabel);
            this.Controls.Add(this.jrRegEldLabel);
            this.Controls.Add(this.eldRegEldByteLabel);
            this.Controls.Add(this.eldRegJrByteLabel);
            this.Controls.Add(this.jrRegEldByteLabel);
            this.Controls.Add(this.jrRegJrByteLabel);
            this.Controls.Add(this.eldRegJrLabel);
            this.Controls.Add(this.jrRegJrLabel);
            this.Controls.Add(this.nCheckBox2);
            this.Controls.Add(this.nCheckBox1);
            this.Controls.Add(this.nComboBox2);
            this.Controls.Add(this.nComboBox1);
            this.Controls.Add(this.nTextBox4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nTextBox6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nTextBox5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nTextBox7);
            this.Controls.Add(this.nTextBox1);
            this.Controls.Add(this.label1);
            this.Name = "SlaveDeviceTopView";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label label1;
        private NTextBox nTextBox1;
        private Label label2;
        private Label label3;
        private Label label4;
        private NTextBox nTextBox4;
        private Label label5;
        private NTextBox nTextBox5;
        private Label label6;
        private NTextBox nTextBox6;
        private Label label7;
        private Label label8;
        private NTextBox nTextBox7;
        private NComboBox nComboBox1;
        private ItemsBindingNComboBox<string> nComboBox2;
        private NCheckBox nCheckBox1;
        private NCheckBox nCheckBox2;
        private Label eldRegEldLabel;
        private Label jrRegEldLabel;
        private Label eldRegEldByteLabel;
        private Label eldRegJrByteLabel;
        private Label jrRegEldByteLabel;
        private Label jrRegJrByteLabel;
        private Label eldRegJrLabel;
        private Label jrRegJrLabel;
        private global::System.Windows.Forms.ErrorProvider errorProvider1;
        private NTextBox nTextBox3;
        private global::System.Windows.Forms.Label label10;
        private NTextBox nTextBox2;
        private global::System.Windows.Forms.Label label9;
        /// <summary>
        /// This must agree with the designer's initial hidden state of the Ethernet controls.
        /// Otherwise the setter's equality check could skip the first real update.
        /// </summary>
        private bool _areEthernetItemsVisible;
    }
}
