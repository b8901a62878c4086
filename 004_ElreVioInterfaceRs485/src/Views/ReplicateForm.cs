/*
 * Dialog that collects the parameters for replicating a variable: a base name, a start number, a
 * quantity and a step. When it is opened with a copied variable, the name box is prefilled and the
 * step cannot be set below that variable's register count. The OK and Cancel buttons set the
 * dialog result, and the caller then reads the four public properties.
 */
namespace ElreVio.InterfaceRs485.Views
{
  using System.Windows.Forms;
  using ElreVio.InterfaceRs485.Details;
  using ElreVio.InterfaceRs485.Properties;
  using Owen.ExternalInterfaces.Interfaces;

  public sealed class ReplicateForm : Form
  {
    private System.ComponentModel.IContainer components;
    private Nevron.UI.WinForm.Controls.NButton okButton;
    private Nevron.UI.WinForm.Controls.NButton cancelButton;
    private Nevron.UI.WinForm.Controls.NGroupBox paramsGroupBox;
    private Nevron.UI.WinForm.Controls.NTextBox variableNameTextBox;
    private Label variableNameLabel;
    private Label stepLabel;
    private Label qtyLabel;
    private Label startNumLabel;
    private Panel panel1;
    private NumericUpDown numericUpDown1;
    private NumericUpDown numericUpDown3;
    private NumericUpDown numericUpDown2;

    public ReplicateForm()
    {
      this.InitializeComponent();

      this.BackColor = Nevron.UI.WinForm.Controls.NSkinManager.Instance.Skin.Palette.Control;
    }

    public ReplicateForm(IRs485VariableInfo copiedVariableInfo)
      : this()
    {
      this.variableNameTextBox.Text = copiedVariableInfo.Name;

      int registerCount = copiedVariableInfo.GetRegisterCount();

      // Raising Minimum above the current Value makes NumericUpDown raise the Value too. For
      // example, with a register count of 2 the step starts at 2 instead of the designer's 1.
      this.numericUpDown3.Minimum = registerCount;
    }

    public string BaseVariableName => this.variableNameTextBox.Text;

    /// <summary>
    /// Each numeric box has a designer minimum of 1, so the cast to uint never sees a negative or
    /// zero value.
    /// </summary>
    public uint StartNumber => (uint)this.numericUpDown1.Value;

    public uint Quantity => (uint)this.numericUpDown2.Value;

    public uint Step => (uint)this.numericUpDown3.Value;

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(ReplicateForm));
      this.okButton = new Nevron.UI.WinForm.Controls.NButton();
      this.cancelButton = new Nevron.UI.WinForm.Controls.NButton();
      this.panel1 = new Panel();
      this.paramsGroupBox = new Nevron.UI.WinForm.Controls.NGroupBox();
      this.variableNameTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
      this.variableNameLabel = new Label();
      this.stepLabel = new Label();
      this.qtyLabel = new Label();
      this.startNumLabel = new Label();
      this.numericUpDown1 = new NumericUpDown();
      this.numericUpDown2 = new NumericUpDown();
      this.numericUpDown3 = new NumericUpDown();
      this.panel1.SuspendLayout();
      this.paramsGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown1).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown2).BeginInit();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown3).BeginInit();
      this.SuspendLayout();
      // 
      // okButton
      // 
      this.okButton.DialogResult = DialogResult.OK;
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.Name = "okButton";
      this.okButton.UseVisualStyleBackColor = false;
      // 
      // cancelButton
      // 
      this.cancelButton.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(this.cancelButton, "cancelButton");
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.UseVisualStyleBackColor = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.cancelButton);
      this.panel1.Controls.Add(this.okButton);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // paramsGroupBox
      // 
      this.paramsGroupBox.Controls.Add(this.numericUpDown3);
      this.paramsGroupBox.Controls.Add(this.numericUpDown2);
      this.paramsGroupBox.Controls.Add(this.numericUpDown1);
      this.paramsGroupBox.Controls.Add(this.variableNameTextBox);
      this.paramsGroupBox.Controls.Add(this.variableNameLabel);
      this.paramsGroupBox.Controls.Add(this.stepLabel);
      this.paramsGroupBox.Controls.Add(this.qtyLabel);
      this.paramsGroupBox.Controls.Add(this.startNumLabel);
      resources.ApplyResources(this.paramsGroupBox, "paramsGroupBox");
      this.paramsGroupBox.Name = "paramsGroupBox";
      this.paramsGroupBox.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
      this.paramsGroupBox.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
      this.paramsGroupBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
      this.paramsGroupBox.Style = (Nevron.UI.WinForm.Controls.GroupBoxStyle)0;
      this.paramsGroupBox.TabStop = false;
      // 
      // variableNameTextBox
      // 
      resources.ApplyResources(this.variableNameTextBox, "variableNameTextBox");
      this.variableNameTextBox.Name = "variableNameTextBox";
      this.variableNameTextBox.Palette.BaseScheme = (Nevron.UI.WinForm.Controls.ColorScheme)29;
      this.variableNameTextBox.Palette.BlendStyle = (Nevron.UI.BlendStyle)2;
      this.variableNameTextBox.Palette.Window = System.Drawing.Color.FromArgb(245, 245, 245);
      // 
      // variableNameLabel
      // 
      resources.ApplyResources(this.variableNameLabel, "variableNameLabel");
      this.variableNameLabel.Name = "variableNameLabel";
      // 
      // stepLabel
      // 
      resources.ApplyResources(this.stepLabel, "stepLabel");
      this.stepLabel.Name = "stepLabel";
      // 
      // qtyLabel
      // 
      resources.ApplyResources(this.qtyLabel, "qtyLabel");
      this.qtyLabel.Name = "qtyLabel";
      // 
      // startNumLabel
      // 
      resources.ApplyResources(this.startNumLabel, "startNumLabel");
      this.startNumLabel.Name = "startNumLabel";
      // 
      // numericUpDown1
      // 
      resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
      this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDown1.Name = "numericUpDown1";
      this.numericUpDown1.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // numericUpDown2
      // 
      resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
      this.numericUpDown2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDown2.Name = "numericUpDown2";
      this.numericUpDown2.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // numericUpDown3
      // 
      resources.ApplyResources(this.numericUpDown3, "numericUpDown3");
      this.numericUpDown3.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDown3.Name = "numericUpDown3";
      this.numericUpDown3.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // ReplicateForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.paramsGroupBox);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ReplicateForm";
      this.ShowInTaskbar = false;
      this.panel1.ResumeLayout(false);
      this.paramsGroupBox.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown1).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown2).EndInit();
      ((System.ComponentModel.ISupportInitialize)this.numericUpDown3).EndInit();
      this.ResumeLayout(false);
    }
  }
}
