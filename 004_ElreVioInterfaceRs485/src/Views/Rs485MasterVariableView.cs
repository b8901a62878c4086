/*
 * Builds the editor panel for one RS-485 master variable and ties every control to a presenter
 * through a single BindingSource whose only item is that presenter. Text, index, visibility and
 * enabled state flow between controls and presenter properties. The read and write function lists
 * come from the presenter into the ReadFunctionItems and WriteFunctionItems properties, which
 * rebuild the combo boxes. The three browse buttons call presenter selection methods, and the
 * chosen variable's descriptor comes back into the matching read-only text box.
 */
using ElreVio.InterfaceRs485.Presenters;
using ElreVio.InterfaceRs485.Properties;
using MVP;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace ElreVio.InterfaceRs485.Views
{
    internal sealed class Rs485MasterVariableView : Rs485BaseVariableView
   {
    private List<Rs485ReadFunction> _readFunctions;
    private List<Rs485WriteFunction> _writeFunctions;
    private IContainer components;
    private NComboBox regCountCombobox;
    private Label label1;
    private NComboBox writeFuncCombobox;
    private Label writeFuncLabel;
    private Label readFuncLabel;
    private NComboBox readFuncCombobox;
    private NTextBox registerTexBox;
    private NTextBox bitTextBox;
    private Label registerLabel;
    private Label bitLabel;
    private NComboBox typeCombobox;
    private Label typeLabel;
    private NTextBox commentTextBox;
    private Label commentLabel;
    private NTextBox rwStatusVarTextBox;
    private NButton rwStatusButton;
    private Label rwStatusLabel;
    private NTextBox startWriteVarTextBox;
    private NButton startWriteButton;
    private Label startWriteLabel;
    private NTextBox startReadVarTextBox;
    private NButton startReadButton;
    private Label startReadLabel;
    private NTextBox nameTextBox;
    private Label nameLabel;
    private NUIPanel nuiPanel1;
    private NCheckBox nCheckBox1;

    /// <summary>
    /// Builds only the layout: no presenter, bindings or click handlers are attached.
    /// </summary>
    public Rs485MasterVariableView()
    {
      InitializeComponent();
    }

    internal Rs485MasterVariableView(Rs485VariablePresenter presenter)
      : base(presenter)
    {
      // Created before InitializeComponent so the BindingSource below can be registered with it
      // and released in Dispose.
      components = new Container();
      InitializeComponent();
      nCheckBox1.ButtonProperties.TooltipInfo.ContentText = Resources.String14;
      // Both lists are filled before the SelectedIndex bindings below, so the bound indices refer
      // to items that already exist.
      FillTypeComboBox(typeCombobox, _presenter.GetTypeVariableValues());
      regCountCombobox.Items.AddRange(_presenter.GetRegisterCountValues());
      // Collection initializer: the presenter becomes the source's single item, so every binding
      // below resolves its property name on the presenter.
      var bindingSource = new BindingSource(components) { _presenter };
      // OnPropertyChanged pushes each keystroke to the presenter at once, not only when the box
      // loses focus.
      nameTextBox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => nameTextBox.Text),
        bindingSource, BaseViewModel.GetPropertyName(() => _presenter.NameVariable), true,
        DataSourceUpdateMode.OnPropertyChanged);
      // No update mode is given here, so the comment is written back with the default mode rather
      // than on each change.
      commentTextBox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => commentTextBox.Text),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.Comment));
      typeCombobox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => typeCombobox.SelectedIndex),
        bindingSource, BaseViewModel.GetPropertyName(() => _presenter.TypeVariableSelectedIndex), false,
        DataSourceUpdateMode.OnPropertyChanged);
      // These bindings name presenter properties by string literal, so renaming the presenter
      // property breaks them without a compile error.
      registerTexBox.DataBindings.Add("Text", bindingSource, "Register", true,
        DataSourceUpdateMode.OnPropertyChanged);
      bitTextBox.DataBindings.Add("Text", bindingSource, "Bit", true,
        DataSourceUpdateMode.OnPropertyChanged);
      // The bit box and its label both follow IsBitVisibled, so they are shown and hidden
      // together.
      bitTextBox.DataBindings.Add("Visible", bindingSource, "IsBitVisibled");
      bitLabel.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => bitLabel.Visible),
        bindingSource, BaseViewModel.GetPropertyName(() => _presenter.IsBitVisibled));
      // These descriptor boxes are read-only and are changed only through the browse buttons and
      // the presenter.
      startReadVarTextBox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => startReadVarTextBox.Text),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.StartReadingVariableDescriptor));
      startWriteVarTextBox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => startWriteVarTextBox.Text),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.StartWritingVariableDescriptor));
      rwStatusVarTextBox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => rwStatusVarTextBox.Text),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.RwStatusVariableDescriptor));
      readFuncCombobox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => readFuncCombobox.SelectedIndex),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.ReadFunctionsSelectedIndex), false,
        DataSourceUpdateMode.OnPropertyChanged);
      writeFuncCombobox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => writeFuncCombobox.SelectedIndex),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.WriteFunctionsSelectedIndex), false,
        DataSourceUpdateMode.OnPropertyChanged);
      // The register-count label and combo share one visibility flag, like the bit pair above.
      label1.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => label1.Visible),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsRegisterCountVisibled));
      regCountCombobox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => regCountCombobox.Visible),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.IsRegisterCountVisibled));
      regCountCombobox.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => regCountCombobox.SelectedIndex),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.RegisterCountSelectedIndex), false,
        DataSourceUpdateMode.OnPropertyChanged);
      // The check box state and its enabled state come from two separate presenter properties.
      nCheckBox1.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => nCheckBox1.Checked),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.WritedVariableToChanged), false,
        DataSourceUpdateMode.OnPropertyChanged);
      nCheckBox1.DataBindings.Add(
        BaseViewModel.GetPropertyName(() => nCheckBox1.Enabled),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.WritedVariableToChangedEnabled),
        false, DataSourceUpdateMode.OnPropertyChanged);
      // Binds this control's own list properties, so a new list from the presenter reaches the
      // setters below.
      DataBindings.Add(
        BaseViewModel.GetPropertyName(() => ReadFunctionItems),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.ReadFunctions), false,
        DataSourceUpdateMode.OnPropertyChanged);
      DataBindings.Add(
        BaseViewModel.GetPropertyName(() => WriteFunctionItems),
        bindingSource, BaseViewModel.GetPropertyName(() => presenter.WriteFunctions), false,
        DataSourceUpdateMode.OnPropertyChanged);
      // With the BindingSource as its DataSource, the ErrorProvider can show warning icons next to
      // bound controls when the bound item reports errors through IDataErrorInfo.
      var errorProvider = new ErrorProvider(this) { Icon = Owen.ExternalInterfaces.Properties.Resources.warning_2099, DataSource = bindingSource,
        BlinkStyle = ErrorBlinkStyle.NeverBlink
      };
      startReadButton.Click += (sender, args) => {
        OnStartReadingButtonClick();
      };
      startWriteButton.Click += (sender, args) =>
      {
        OnStartWritingButtonClick();
      };
      rwStatusButton.Click += (sender, args) =>
      {
        OnRwStatusButtonClick();
      };
    }

    /// <summary>
    /// Receives the read function list from the presenter through a one-way binding.
    /// </summary>
    [Bindable(true, BindingDirection.OneWay)]
    public List<Rs485ReadFunction> ReadFunctionItems
    {
      // Lazily creates an empty list, so the getter never returns null.
      get { return _readFunctions ?? (_readFunctions = new List<Rs485ReadFunction>()); }

      set
      {
        // Uses a reference comparison, so a list changed in place and assigned again keeps the old
        // combo items.
        if (_readFunctions == value)
        {
          return;
        }

        _readFunctions = value;
        readFuncCombobox.Items.Clear();
        // Each item keeps the function in Tag and shows the text from GetDescription. Items are
        // added in list order, so a combo index matches the list index.
        readFuncCombobox.Items.AddRange(value.Select(item =>
           new NListBoxItem
           {
             Tag = item,
             Text = item.GetDescription()
           }));
      }
    }

    [Bindable(true, BindingDirection.OneWay)]
    public List<Rs485WriteFunction> WriteFunctionItems
    {
      // Same lazy empty list as the read side.
      get { return _writeFunctions ?? (_writeFunctions = new List<Rs485WriteFunction>()); }

      set
      {
        // Same reference check as the read setter: only a new list instance rebuilds the write
        // combo.
        if (_writeFunctions == value)
        {
          return;
        }

        _writeFunctions = value;
        writeFuncCombobox.Items.Clear();
        writeFuncCombobox.Items.AddRange(value.Select(item =>
           new NListBoxItem
           {
             Tag = item,
             Text = item.GetDescription()
           }));
      }
    }

    /// <summary>
    /// The chosen status variable reaches rwStatusVarTextBox through the RwStatusVariableDescriptor
    /// binding.
    /// </summary>
    private void OnRwStatusButtonClick()
    {
      _presenter.SelectRwStatusVariable();
    }

    /// <summary>
    /// The chosen variable comes back through the StartWritingVariableDescriptor binding.
    /// </summary>
    private void OnStartWritingButtonClick()
    {
      _presenter.SelectStartWritingVariable();
    }

    /// <summary>
    /// The chosen variable comes back through the StartReadingVariableDescriptor binding.
    /// </summary>
    private void OnStartReadingButtonClick()
    {
      _presenter.SelectStartReadingVariable();
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the container and the BindingSource registered in it. The check for null covers
      // the parameterless constructor, which leaves components unset.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Rs485MasterVariableView));
      regCountCombobox = new NComboBox();
      label1 = new Label();
      writeFuncCombobox = new NComboBox();
      writeFuncLabel = new Label();
      readFuncLabel = new Label();
      readFuncCombobox = new NComboBox();
      registerTexBox = new NTextBox();
      bitTextBox = new NTextBox();
      registerLabel = new Label();
      bitLabel = new Label();
      typeCombobox = new NComboBox();
      typeLabel = new Label();
      commentTextBox = new NTextBox();
      commentLabel = new Label();
      rwStatusVarTextBox = new NTextBox();
      rwStatusButton = new NButton();
      rwStatusLabel = new Label();
      startWriteVarTextBox = new NTextBox();
      startWriteButton = new NButton();
      startWriteLabel = new Label();
      startReadVarTextBox = new NTextBox();
      startReadButton = new NButton();
      startReadLabel = new Label();
      nameTextBox = new NTextBox();
      nameLabel = new Label();
      nuiPanel1 = new NUIPanel();
      nCheckBox1 = new NCheckBox();
      nuiPanel1.SuspendLayout();
      SuspendLayout();
      // 
      // regCountCombobox
      // 
      resources.ApplyResources(regCountCombobox, "regCountCombobox");
      regCountCombobox.ListProperties.ColumnOnLeft = false;
      regCountCombobox.Name = "regCountCombobox";
      regCountCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      regCountCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      regCountCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.BackColor = Color.Transparent;
      label1.Name = "label1";
      // 
      // writeFuncCombobox
      // 
      resources.ApplyResources(writeFuncCombobox, "writeFuncCombobox");
      writeFuncCombobox.ListProperties.ColumnOnLeft = false;
      writeFuncCombobox.Name = "writeFuncCombobox";
      writeFuncCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      writeFuncCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      writeFuncCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // writeFuncLabel
      // 
      resources.ApplyResources(writeFuncLabel, "writeFuncLabel");
      writeFuncLabel.BackColor = Color.Transparent;
      writeFuncLabel.Name = "writeFuncLabel";
      // 
      // readFuncLabel
      // 
      resources.ApplyResources(readFuncLabel, "readFuncLabel");
      readFuncLabel.BackColor = Color.Transparent;
      readFuncLabel.Name = "readFuncLabel";
      // 
      // readFuncCombobox
      // 
      resources.ApplyResources(readFuncCombobox, "readFuncCombobox");
      readFuncCombobox.ListProperties.ColumnOnLeft = false;
      readFuncCombobox.Name = "readFuncCombobox";
      readFuncCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      readFuncCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      readFuncCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // registerTexBox
      // 
      resources.ApplyResources(registerTexBox, "registerTexBox");
      registerTexBox.InputMode = Nevron.UI.WinForm.Controls.TextBoxInputMode.Numeric;
      registerTexBox.Name = "registerTexBox";
      registerTexBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      registerTexBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      registerTexBox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // bitTextBox
      // 
      resources.ApplyResources(bitTextBox, "bitTextBox");
      bitTextBox.InputMode = Nevron.UI.WinForm.Controls.TextBoxInputMode.Numeric;
      bitTextBox.Name = "bitTextBox";
      bitTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      bitTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      bitTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // registerLabel
      // 
      resources.ApplyResources(registerLabel, "registerLabel");
      registerLabel.BackColor = Color.Transparent;
      registerLabel.Name = "registerLabel";
      // 
      // bitLabel
      // 
      resources.ApplyResources(bitLabel, "bitLabel");
      bitLabel.BackColor = Color.Transparent;
      bitLabel.Name = "bitLabel";
      // 
      // typeCombobox
      // 
      resources.ApplyResources(typeCombobox, "typeCombobox");
      typeCombobox.ListProperties.ColumnOnLeft = false;
      typeCombobox.Name = "typeCombobox";
      typeCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      typeCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      typeCombobox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // typeLabel
      // 
      resources.ApplyResources(typeLabel, "typeLabel");
      typeLabel.BackColor = Color.Transparent;
      typeLabel.Name = "typeLabel";
      // 
      // commentTextBox
      // 
      resources.ApplyResources(commentTextBox, "commentTextBox");
      commentTextBox.Name = "commentTextBox";
      commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      commentTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // commentLabel
      // 
      resources.ApplyResources(commentLabel, "commentLabel");
      commentLabel.BackColor = Color.Transparent;
      commentLabel.Name = "commentLabel";
      // 
      // rwStatusVarTextBox
      // 
      resources.ApplyResources(rwStatusVarTextBox, "rwStatusVarTextBox");
      rwStatusVarTextBox.Name = "rwStatusVarTextBox";
      rwStatusVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      rwStatusVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      rwStatusVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      rwStatusVarTextBox.ReadOnly = true;
      // 
      // rwStatusButton
      // 
      resources.ApplyResources(rwStatusButton, "rwStatusButton");
      rwStatusButton.Name = "rwStatusButton";
      rwStatusButton.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      rwStatusButton.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      rwStatusButton.Palette.Window = Color.FromArgb(245, 245, 245);
      rwStatusButton.UseVisualStyleBackColor = false;
      // 
      // rwStatusLabel
      // 
      resources.ApplyResources(rwStatusLabel, "rwStatusLabel");
      rwStatusLabel.BackColor = Color.Transparent;
      rwStatusLabel.Name = "rwStatusLabel";
      // 
      // startWriteVarTextBox
      // 
      resources.ApplyResources(startWriteVarTextBox, "startWriteVarTextBox");
      startWriteVarTextBox.Name = "startWriteVarTextBox";
      startWriteVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      startWriteVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      startWriteVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      startWriteVarTextBox.ReadOnly = true;
      // 
      // startWriteButton
      // 
      resources.ApplyResources(startWriteButton, "startWriteButton");
      startWriteButton.Name = "startWriteButton";
      startWriteButton.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      startWriteButton.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      startWriteButton.Palette.Window = Color.FromArgb(245, 245, 245);
      startWriteButton.UseVisualStyleBackColor = false;
      // 
      // startWriteLabel
      // 
      resources.ApplyResources(startWriteLabel, "startWriteLabel");
      startWriteLabel.BackColor = Color.Transparent;
      startWriteLabel.Name = "startWriteLabel";
      // 
      // startReadVarTextBox
      // 
      resources.ApplyResources(startReadVarTextBox, "startReadVarTextBox");
      startReadVarTextBox.Name = "startReadVarTextBox";
      startReadVarTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      startReadVarTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      startReadVarTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      startReadVarTextBox.ReadOnly = true;
      // 
      // startReadButton
      // 
      resources.ApplyResources(startReadButton, "startReadButton");
      startReadButton.Name = "startReadButton";
      startReadButton.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      startReadButton.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      startReadButton.Palette.Window = Color.FromArgb(245, 245, 245);
      startReadButton.UseVisualStyleBackColor = false;
      // 
      // startReadLabel
      // 
      resources.ApplyResources(startReadLabel, "startReadLabel");
      startReadLabel.BackColor = Color.Transparent;
      startReadLabel.Name = "startReadLabel";
      // 
      // nameTextBox
      // 
      resources.ApplyResources(nameTextBox, "nameTextBox");
      nameTextBox.Name = "nameTextBox";
      nameTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      nameTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      nameTextBox.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // nameLabel
      // 
      resources.ApplyResources(nameLabel, "nameLabel");
      nameLabel.BackColor = Color.Transparent;
      nameLabel.Name = "nameLabel";
      // 
      // nuiPanel1
      // 
      resources.ApplyResources(nuiPanel1, "nuiPanel1");
      nuiPanel1.BackColor = Color.Transparent;
      nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Sunken;
      nuiPanel1.Controls.Add(nCheckBox1);
      nuiPanel1.Controls.Add(nameTextBox);
      nuiPanel1.Controls.Add(registerLabel);
      nuiPanel1.Controls.Add(commentTextBox);
      nuiPanel1.Controls.Add(typeLabel);
      nuiPanel1.Controls.Add(startWriteLabel);
      nuiPanel1.Controls.Add(readFuncCombobox);
      nuiPanel1.Controls.Add(writeFuncCombobox);
      nuiPanel1.Controls.Add(startReadLabel);
      nuiPanel1.Controls.Add(startWriteButton);
      nuiPanel1.Controls.Add(rwStatusLabel);
      nuiPanel1.Controls.Add(commentLabel);
      nuiPanel1.Controls.Add(rwStatusButton);
      nuiPanel1.Controls.Add(bitTextBox);
      nuiPanel1.Controls.Add(startReadButton);
      nuiPanel1.Controls.Add(label1);
      nuiPanel1.Controls.Add(readFuncLabel);
      nuiPanel1.Controls.Add(bitLabel);
      nuiPanel1.Controls.Add(typeCombobox);
      nuiPanel1.Controls.Add(nameLabel);
      nuiPanel1.Controls.Add(regCountCombobox);
      nuiPanel1.Controls.Add(startReadVarTextBox);
      nuiPanel1.Controls.Add(registerTexBox);
      nuiPanel1.Controls.Add(writeFuncLabel);
      nuiPanel1.Controls.Add(rwStatusVarTextBox);
      nuiPanel1.Controls.Add(startWriteVarTextBox);
      nuiPanel1.FillInfo.Draw = false;
      nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Flat;
      nuiPanel1.Name = "nuiPanel1";
      nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      nuiPanel1.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // nCheckBox1
      // 
      resources.ApplyResources(nCheckBox1, "nCheckBox1");
      nCheckBox1.ButtonProperties.BorderOffset = 2;
      nCheckBox1.Name = "nCheckBox1";
      nCheckBox1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VS2010;
      nCheckBox1.Palette.BlendStyle = Nevron.UI.BlendStyle.VS2010_1;
      nCheckBox1.Palette.Window = Color.FromArgb(245, 245, 245);
      // 
      // Rs485MasterVariableView
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.Transparent;
      Controls.Add(nuiPanel1);
      DoubleBuffered = true;
      Name = "Rs485MasterVariableView";
      nuiPanel1.ResumeLayout(false);
      nuiPanel1.PerformLayout();
      ResumeLayout(false);

    }

    #endregion
   }
}
