using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MasterModbus.Presentation.Adapters;
using MasterModbus.Presentation.Properties;
using MVP;
using Nevron.UI.WinForm.Controls;

namespace MasterModbus.Presentation.Details.Views;

/// <summary>
/// The variables of the slave device shown: their table with a tool bar that adds and removes one, and
/// under it the editor of the selected variable. Each edit goes to the presenter, which validates it and
/// hands back what the editor shows; a typed field is taken when it is left or on Enter, a choice at once.
/// Rows whose registers overlap the last layout entered are marked.
/// </summary>
internal sealed class VariableTableView : UserControl, IBindableView<SlaveDeviceViewModel>
{
    private readonly SlaveDevicePresenter _presenter;
    private readonly BindingSource _variable = new();
    private readonly DataGridView _table;
    private readonly TableLayoutPanel _editor;
    private readonly IDisposable _domainEvents;
    private bool _filling;

    public VariableTableView(SlaveDevicePresenter presenter, ToolbarCommandFactory commandFactory)
    {
        _presenter = presenter;
        var toolbar = new ToolStrip { Name = "toolbar", GripStyle = ToolStripGripStyle.Hidden };
        foreach (var command in commandFactory.CreateVariableCommands(presenter))
        {
            toolbar.Items.Add(command.Properties.Text, null, (_, _) =>
            {
                Validate();
                command.PerformClick();
            });
        }

        _table = new DataGridView
        {
            Name = "variableTable", Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = SystemColors.Window
        };
        _table.Columns.AddRange(presenter.CreateDataGridColumns().ToArray());
        _table.DataSource = presenter.TableVariableViewModels;
        _table.SelectionChanged += (_, _) => SelectRow();
        _table.CellFormatting += (_, e) =>
        {
            if (DeviceViewModel?.IntersectedVariables.Contains(presenter.TableVariableViewModels.ElementAtOrDefault(e.RowIndex)) == true)
            {
                e.CellStyle.BackColor = Color.MistyRose;
            }
        };
        presenter.TableVariableViewModels.ListChanged += (_, e) =>
        {
            // A variable just added is selected for editing.
            if (!_filling && e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex < _table.Rows.Count)
            {
                _table.CurrentCell = _table.Rows[e.NewIndex].Cells[0];
            }
        };

        _editor = new TableLayoutPanel
        {
            Name = "variableEditor", Dock = DockStyle.Bottom, AutoSize = true, ColumnCount = 2, Padding = new Padding(4)
        };
        var name = AddField(Resources.VariableColumnName, new NTextBox { Name = "nameTextBox", Width = 200 });
        Bind(name, "Text", nameof(VariableViewModel.Name), value => presenter.ChangeVariableName(value, Variable, DeviceViewModel));
        var type = AddField(Resources.VariableTypeColumnName, new ItemsBindingNComboBox<string> { Name = "typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList });
        Display(type, "ItemsSource", nameof(VariableViewModel.TypeValues));
        Bind(type, "SelectedIndex", nameof(VariableViewModel.TypeSelectedIndex),
            value => presenter.ConvertVariableTypeToIndex(value, Variable, DeviceViewModel), true);
        var register = AddField(Resources.RegisterColumnName, new NTextBox { Name = "registerTextBox", Width = 80 });
        Bind(register, "Text", nameof(VariableViewModel.Register), value => presenter.ConvertToRegister(value, Variable, DeviceViewModel));

        // For a Boolean the bit; for a Long the count of registers read.
        var bitLabel = new Label { Name = "bitLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        Display(bitLabel, "Text", nameof(VariableViewModel.BitLabelText));
        Display(bitLabel, "Visible", nameof(VariableViewModel.BitLabelVisible));
        var bit = new NTextBox { Name = "bitTextBox", Width = 50 };
        Display(bit, "Visible", nameof(VariableViewModel.BitTextBoxVisible));
        Bind(bit, "Text", nameof(VariableViewModel.Bit), value => presenter.ConvertToBit(value, Variable, DeviceViewModel));
        var count = new NComboBox { Name = "registerCountComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        count.Items.AddRange(SlaveDevicePresenter.CreateRegisterCountValues());
        Display(count, "Visible", nameof(VariableViewModel.RegisterCountTextBoxVisible));
        Bind(count, "SelectedIndex", nameof(VariableViewModel.RegisterCountSelectedIndex),
            value => presenter.ConvertToRegisterCount(value, Variable, DeviceViewModel), true);
        AddRow(bitLabel, Row(bit, count));

        var function = AddField(Resources.FunctionColumnName, new ItemsBindingNComboBox<string> { Name = "functionComboBox", DropDownStyle = ComboBoxStyle.DropDownList });
        Display(function, "ItemsSource", nameof(VariableViewModel.FunctionValues));
        Bind(function, "SelectedIndex", nameof(VariableViewModel.FunctionSelectedIndex),
            value => presenter.ConvertToFunctionIndex(value, Variable, DeviceViewModel), true);

        var periodLabel = new Label { Name = "periodLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        Display(periodLabel, "Text", nameof(VariableViewModel.PeriodLabelText));
        var period = new NComboBox { Name = "periodComboBox", Width = 120 };
        period.Items.Add(Resources.PeriodDisabled);
        Bind(period, "Text", nameof(VariableViewModel.Period), value => presenter.ChangePeriod(value, Variable));
        var byChanging = new NCheckBox { Name = "byChangingCheckBox", Text = Resources.ByChangingText, AutoSize = true };
        Display(byChanging, "Visible", nameof(VariableViewModel.ByChangingVisible));
        Bind(byChanging, "Checked", nameof(VariableViewModel.ByChanging), value => presenter.ChangeByChanging(value, Variable), true);
        AddRow(periodLabel, Row(period, byChanging));

        var asCommand = new Label { Name = "variableAsCommandLabel", AutoSize = true, Anchor = AnchorStyles.Left };
        Display(asCommand, "Text", nameof(VariableViewModel.VariableNameAsCommand));
        var select = new Button { Name = "selectVariableAsCommandButton", Text = "...", Width = 30 };
        select.Click += (_, _) => presenter.SelectVariableAsCommand(Variable);
        AddField(Resources.VariableAsCommandLabelText, Row(asCommand, select));
        var comment = AddField(Owen.ExternalInterfaces.Properties.Resources.String10, new NTextBox { Name = "commentTextBox", Width = 300 });
        Bind(comment, "Text", nameof(VariableViewModel.Comment), value => presenter.ChangeComment(value, Variable));

        _ = new ErrorProvider(this)
        {
            Icon = Owen.ExternalInterfaces.Properties.Resources.warning_2099,
            BlinkStyle = ErrorBlinkStyle.NeverBlink,
            DataSource = _variable
        };
        Controls.Add(_table);
        Controls.Add(_editor);
        Controls.Add(toolbar);
        _domainEvents = presenter.RegisterVariableDomainEvents();
        ShowSelectedVariable();
    }

    public SlaveDeviceViewModel DeviceViewModel { get; private set; }

    private VariableViewModel Variable => (VariableViewModel)_variable.DataSource;

    /// <summary>
    /// Shows the device's variables and selects the first.
    /// </summary>
    public void SetDeviceViewModel(SlaveDeviceViewModel viewModel)
    {
        if (DeviceViewModel != null)
        {
            DeviceViewModel.PropertyChanged -= OnDeviceViewModelChanged;
        }

        DeviceViewModel = viewModel;
        _filling = true;
        try
        {
            _presenter.SelectedDeviceViewModel = viewModel;
        }
        finally
        {
            _filling = false;
        }

        viewModel.PropertyChanged += OnDeviceViewModelChanged;
        ShowSelectedVariable();
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Enter takes the field being typed, as leaving it would.
        if (keyData == Keys.Enter && ActiveControl is not DataGridView)
        {
            Validate(true);
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _domainEvents.Dispose();
        }

        base.Dispose(disposing);
    }

    private void OnDeviceViewModelChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SlaveDeviceViewModel.SelectedVariable))
        {
            ShowSelectedVariable();
        }

        _table.Invalidate();
    }

    private void ShowSelectedVariable()
    {
        var variable = DeviceViewModel?.SelectedVariable ?? VariableViewModel.AsEmpty();
        _variable.DataSource = variable;
        _editor.Enabled = variable.VariableUniqueId != Guid.Empty;
    }

    private void SelectRow()
    {
        if (_filling || DeviceViewModel == null || _table.CurrentRow?.DataBoundItem is not VariableViewModelOfTable row
            || row == DeviceViewModel.SelectedVariableOfTable)
        {
            return;
        }

        // The edit of the field being left goes to the variable it was typed for.
        Validate();
        DeviceViewModel.SelectedVariableOfTable = row;
        DeviceViewModel.SelectedVariable = _presenter.CreateVariableViewModel(row.VariableUId, DeviceViewModel.DeviceUniqueId);
    }

    private T AddField<T>(string label, T control) where T : Control
    {
        AddRow(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, control);
        return control;
    }

    private void AddRow(Control label, Control control)
    {
        _editor.Controls.Add(label);
        _editor.Controls.Add(control);
    }

    private static FlowLayoutPanel Row(params Control[] controls)
    {
        var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
        row.Controls.AddRange(controls);
        return row;
    }

    private void Display(Control control, string property, string member) =>
        control.DataBindings.Add(property, _variable, member, true, DataSourceUpdateMode.Never);

    private void Bind(Control control, string property, string member, Func<object, object> change, bool onChange = false)
    {
        var binding = control.DataBindings.Add(property, _variable, member, true,
            onChange ? DataSourceUpdateMode.OnPropertyChanged : DataSourceUpdateMode.OnValidation);
        binding.Parse += (_, e) => e.Value = change(e.Value);
    }
}
