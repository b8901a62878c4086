using System.Drawing;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace InterfaceRs485.Views
{
    public partial class Interface485View
	{
		/// <summary> 
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором компонентов

		private readonly Nevron.UI.WinForm.Controls.NRichTextLabel _topControl;
		private readonly Nevron.UI.WinForm.Controls.NToolbar _toolBar;
		private Nevron.UI.WinForm.Controls.NUIPanel nuiPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label commentLabel;
		private NComboBox protocolCombobox;
		private System.Windows.Forms.Label protocolLabel;
		private System.Windows.Forms.Label timeoutLabel;
		private NComboBox modeCombobox;
		private System.Windows.Forms.Label dataBitsLabel;
		private System.Windows.Forms.Label modeLabel;
		private System.Windows.Forms.Label speedLabel;
		private NComboBox speedCombobox;
		private Nevron.UI.WinForm.Controls.NTextBox timeoutTextBox;
		private System.Windows.Forms.Label unitsLabel;
		private System.Windows.Forms.Label slotNumLabel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.Label typeNameLabel;
		private NTextBox commentTextBox;
		private NComboBox slotNumCombobox;
		private System.Windows.Forms.Label parityLabel;
		private NComboBox parityCombobox;
		private System.Windows.Forms.Label stopbitsLabel;
		private NComboBox stopBitsCombobox;
		private NLineControl nLineControl1;
		private NComboBox dataBitsCombobox;

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Interface485View));
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataBitsCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.protocolCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.protocolLabel = new System.Windows.Forms.Label();
            this.timeoutLabel = new System.Windows.Forms.Label();
            this.modeCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.dataBitsLabel = new System.Windows.Forms.Label();
            this.modeLabel = new System.Windows.Forms.Label();
            this.speedLabel = new System.Windows.Forms.Label();
            this.speedCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.timeoutTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.slotNumLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeNameLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.slotNumCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.parityLabel = new System.Windows.Forms.Label();
            this.parityCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.stopbitsLabel = new System.Windows.Forms.Label();
            this.stopBitsCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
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
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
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
            this.panel1.Controls.Add(this.dataBitsCombobox);
            this.panel1.Controls.Add(this.commentLabel);
            this.panel1.Controls.Add(this.protocolCombobox);
            this.panel1.Controls.Add(this.protocolLabel);
            this.panel1.Controls.Add(this.timeoutLabel);
            this.panel1.Controls.Add(this.modeCombobox);
            this.panel1.Controls.Add(this.dataBitsLabel);
            this.panel1.Controls.Add(this.modeLabel);
            this.panel1.Controls.Add(this.speedLabel);
            this.panel1.Controls.Add(this.speedCombobox);
            this.panel1.Controls.Add(this.timeoutTextBox);
            this.panel1.Controls.Add(this.unitsLabel);
            this.panel1.Controls.Add(this.slotNumLabel);
            this.panel1.Controls.Add(this.typeLabel);
            this.panel1.Controls.Add(this.typeNameLabel);
            this.panel1.Controls.Add(this.commentTextBox);
            this.panel1.Controls.Add(this.slotNumCombobox);
            this.panel1.Controls.Add(this.parityLabel);
            this.panel1.Controls.Add(this.parityCombobox);
            this.panel1.Controls.Add(this.stopbitsLabel);
            this.panel1.Controls.Add(this.stopBitsCombobox);
            this.panel1.Name = "panel1";
            // 
            // dataBitsCombobox
            // 
            this.dataBitsCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.dataBitsCombobox, "dataBitsCombobox");
            this.dataBitsCombobox.Name = "dataBitsCombobox";
            this.dataBitsCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.dataBitsCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.dataBitsCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // commentLabel
            // 
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            // 
            // protocolCombobox
            // 
            this.protocolCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.protocolCombobox, "protocolCombobox");
            this.protocolCombobox.Name = "protocolCombobox";
            this.protocolCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.protocolCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.protocolCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // protocolLabel
            // 
            resources.ApplyResources(this.protocolLabel, "protocolLabel");
            this.protocolLabel.Name = "protocolLabel";
            // 
            // timeoutLabel
            // 
            resources.ApplyResources(this.timeoutLabel, "timeoutLabel");
            this.timeoutLabel.Name = "timeoutLabel";
            // 
            // modeCombobox
            // 
            this.modeCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.modeCombobox, "modeCombobox");
            this.modeCombobox.Name = "modeCombobox";
            this.modeCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.modeCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.modeCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // dataBitsLabel
            // 
            resources.ApplyResources(this.dataBitsLabel, "dataBitsLabel");
            this.dataBitsLabel.Name = "dataBitsLabel";
            // 
            // modeLabel
            // 
            resources.ApplyResources(this.modeLabel, "modeLabel");
            this.modeLabel.Name = "modeLabel";
            // 
            // speedLabel
            // 
            resources.ApplyResources(this.speedLabel, "speedLabel");
            this.speedLabel.Name = "speedLabel";
            // 
            // speedCombobox
            // 
            this.speedCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.speedCombobox, "speedCombobox");
            this.speedCombobox.Name = "speedCombobox";
            this.speedCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.speedCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.speedCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // timeoutTextBox
            // 
            this.timeoutTextBox.InputMode = Nevron.UI.WinForm.Controls.TextBoxInputMode.NonNegativeIntegerText;
            resources.ApplyResources(this.timeoutTextBox, "timeoutTextBox");
            this.timeoutTextBox.Name = "timeoutTextBox";
            this.timeoutTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.timeoutTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.timeoutTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // unitsLabel
            // 
            resources.ApplyResources(this.unitsLabel, "unitsLabel");
            this.unitsLabel.Name = "unitsLabel";
            // 
            // slotNumLabel
            // 
            resources.ApplyResources(this.slotNumLabel, "slotNumLabel");
            this.slotNumLabel.Name = "slotNumLabel";
            // 
            // typeLabel
            // 
            resources.ApplyResources(this.typeLabel, "typeLabel");
            this.typeLabel.Name = "typeLabel";
            // 
            // typeNameLabel
            // 
            this.typeNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.typeNameLabel, "typeNameLabel");
            this.typeNameLabel.Name = "typeNameLabel";
            // 
            // commentTextBox
            // 
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // slotNumCombobox
            // 
            this.slotNumCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.slotNumCombobox, "slotNumCombobox");
            this.slotNumCombobox.Name = "slotNumCombobox";
            this.slotNumCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.slotNumCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.slotNumCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // parityLabel
            // 
            resources.ApplyResources(this.parityLabel, "parityLabel");
            this.parityLabel.Name = "parityLabel";
            // 
            // parityCombobox
            // 
            this.parityCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.parityCombobox, "parityCombobox");
            this.parityCombobox.Name = "parityCombobox";
            this.parityCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.parityCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.parityCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // stopbitsLabel
            // 
            resources.ApplyResources(this.stopbitsLabel, "stopbitsLabel");
            this.stopbitsLabel.Name = "stopbitsLabel";
            // 
            // stopBitsCombobox
            // 
            this.stopBitsCombobox.ListProperties.ColumnOnLeft = false;
            resources.ApplyResources(this.stopBitsCombobox, "stopBitsCombobox");
            this.stopBitsCombobox.Name = "stopBitsCombobox";
            this.stopBitsCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Fog;
            this.stopBitsCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.Office12;
            this.stopBitsCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nLineControl1);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "Interface485View";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

	    #endregion
	}
}
