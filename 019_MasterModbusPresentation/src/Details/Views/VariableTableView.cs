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
    private readonly Panel _editor;
    private readonly IDisposable _domainEvents;
    private const int RowHeight = 27;
    private bool _filling;
    private int _rows;

    public VariableTableView(SlaveDevicePresenter presenter, ToolbarCommandFactory commandFactory)
    {
        _presenter = presenter;
        var toolbar = new ToolStrip { Name = "toolbar", GripStyle = ToolStripGripStyle.Hidden };
        foreach (var command in commandFactory.CreateVariableCommands(presenter))
        {
            toolbar.Items.Add(command.Properties.Text, null, (_, _) =>
            {
                // The field being typed is taken first, so the edit goes to the variable it was
                // typed for before the command changes the rows.
                Commit();
                // A larger row count afterwards means a variable was added, and the last row is
                // taken to be that variable.
                var rows = _table.Rows.Count;
                command.PerformClick();
                // A variable just added is selected for editing.
                if (_table.Rows.Count > rows)
                {
                    _table.CurrentCell = _table.Rows[_table.Rows.Count - 1].Cells[0];
                }
            });
        }

        _table = new DataGridView
        {
            Name = "variableTable", Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true,
            AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = SystemColors.Window
        };
        _table.Columns.AddRange(presenter.CreateDataGridColumns().ToArray());
        // CellFormatting finds a row's item by index in this same list, so the grid must stay
        // bound to it.
        _table.DataSource = presenter.TableVariableViewModels;
        _table.SelectionChanged += (_, _) => SelectRow();
        _table.CellFormatting += (_, e) =>
        {
            // Contains compares the row view models themselves. "== true" leaves rows unmarked
            // while no device is set.
            if (DeviceViewModel?.IntersectedVariables.Contains(presenter.TableVariableViewModels.ElementAtOrDefault(e.RowIndex)) == true)
            {
                e.CellStyle.BackColor = Color.MistyRose;
            }
        };

        // Room for the editor's eight rows of 27 pixels plus 12 of margin (228). Adding a row
        // means raising the 8.
        _editor = new Panel { Name = "variableEditor", Dock = DockStyle.Bottom, Height = 8 * RowHeight + 12 };
        var name = AddField(Resources.VariableColumnName, new NTextBox { Name = "nameTextBox", Width = 200 });
        Bind(name, "Text", nameof(VariableViewModel.Name), value => presenter.ChangeVariableName(value, Variable, DeviceViewModel));
        var type = AddField(Resources.VariableTypeColumnName, new ItemsBindingNComboBox<string> { Name = "typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList });
        Display(type, "ItemsSource", nameof(VariableViewModel.TypeValues));
        Bind(type, "SelectedIndex", nameof(VariableViewModel.TypeSelectedIndex),
            value => presenter.ConvertVariableTypeToIndex(value, Variable, DeviceViewModel), true);
        var register = AddField(Resources.RegisterColumnName, new NTextBox { Name = "registerTextBox", Width = 80 });
        Bind(register, "Text", nameof(VariableViewModel.Register), value => presenter.ConvertToRegister(value, Variable, DeviceViewModel));

        // For a Boolean the bit; for a Long the count of registers read.
        var bitLabel = new Label { Name = "bitLabel", AutoSize = true };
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
        AddRow(bitLabel, bit, count);

        var function = AddField(Resources.FunctionColumnName, new ItemsBindingNComboBox<string> { Name = "functionComboBox", DropDownStyle = ComboBoxStyle.DropDownList });
        Display(function, "ItemsSource", nameof(VariableViewModel.FunctionValues));
        Bind(function, "SelectedIndex", nameof(VariableViewModel.FunctionSelectedIndex),
            value => presenter.ConvertToFunctionIndex(value, Variable, DeviceViewModel), true);

        var periodLabel = new Label { Name = "periodLabel", AutoSize = true };
        Display(periodLabel, "Text", nameof(VariableViewModel.PeriodLabelText));
        var period = new NComboBox { Name = "periodComboBox", Width = 120 };
        // The box is editable, so any period can be typed, and the disabled entry can be picked.
        period.Items.Add(Resources.PeriodDisabled);
        Bind(period, "Text", nameof(VariableViewModel.Period), value => presenter.ChangePeriod(value, Variable));
        var byChanging = new NCheckBox { Name = "byChangingCheckBox", Text = Resources.ByChangingText, AutoSize = true };
        Display(byChanging, "Visible", nameof(VariableViewModel.ByChangingVisible));
        Bind(byChanging, "Checked", nameof(VariableViewModel.ByChanging), value => presenter.ChangeByChanging(value, Variable), true);
        AddRow(periodLabel, period, byChanging);

        var asCommand = new Label { Name = "variableAsCommandLabel", Width = 200, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        Display(asCommand, "Text", nameof(VariableViewModel.VariableNameAsCommand));
        var select = new Button { Name = "selectVariableAsCommandButton", Text = "...", Width = 30 };
        select.Click += (_, _) => presenter.SelectVariableAsCommand(Variable);
        AddRow(new Label { Text = Resources.VariableAsCommandLabelText, AutoSize = true }, asCommand, select);
        var comment = AddField(Owen.ExternalInterfaces.Properties.Resources.String10, new NTextBox { Name = "commentTextBox", Width = 300 });
        Bind(comment, "Text", nameof(VariableViewModel.Comment), value => presenter.ChangeComment(value, Variable));

        // Shows the view model's errors next to the editor's controls, in the 24-pixel gap that
        // AddRow leaves.
        _variable.FollowViewModel(new ErrorProvider(this)
        {
            Icon = Owen.ExternalInterfaces.Properties.Resources.warning_2099,
            BlinkStyle = ErrorBlinkStyle.NeverBlink
        }, _editor);
        Controls.Add(_table);
        Controls.Add(_editor);
        Controls.Add(toolbar);
        // Kept so Dispose can end the subscription.
        _domainEvents = presenter.RegisterVariableDomainEvents();
        // Until a device is set, an empty variable is shown and the editor is disabled.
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
            // The device left behind no longer redraws this view or changes its editor.
            DeviceViewModel.PropertyChanged -= OnDeviceViewModelChanged;
        }

        DeviceViewModel = viewModel;
        // Selection changes caused by refilling the table are not taken as the user's choice:
        // SelectRow returns while this is set.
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
            Commit();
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

        // Redraws every row so CellFormatting marks the current overlaps again.
        _table.Invalidate();
    }

    private void ShowSelectedVariable()
    {
        var variable = DeviceViewModel?.SelectedVariable ?? VariableViewModel.AsEmpty();
        _variable.DataSource = variable;
        // The empty variable has Guid.Empty as its id, so the editor stays disabled until a real
        // variable is selected.
        _editor.Enabled = variable.VariableUniqueId != Guid.Empty;
    }

    private void SelectRow()
    {
        // Choosing the row already selected neither rebuilds the editor nor drops its errors.
        if (_filling || DeviceViewModel == null || _table.CurrentRow?.DataBoundItem is not VariableViewModelOfTable row
            || row == DeviceViewModel.SelectedVariableOfTable)
        {
            return;
        }

        // The edit of the field being left goes to the variable it was typed for.
        Commit();
        DeviceViewModel.SelectedVariableOfTable = row;
        // A fresh view model per selection, so errors from the previous variable are not carried
        // over.
        DeviceViewModel.SelectedVariable = _presenter.CreateVariableViewModel(row.VariableUId, DeviceViewModel.DeviceUniqueId);
    }

    /// <summary>
    /// Takes the edit of the field being typed (what leaving it does).
    /// </summary>
    private void Commit()
    {
        // Only the focused control's bindings are written. Display-only bindings (Never) are
        // skipped.
        var bindings = ActiveControl?.DataBindings.Cast<Binding>() ?? Enumerable.Empty<Binding>();
        foreach (var binding in bindings.Where(binding => binding.DataSourceUpdateMode != DataSourceUpdateMode.Never))
        {
            binding.WriteValue();
        }
    }

    private T AddField<T>(string label, T control) where T : Control
    {
        AddRow(new Label { Text = label, AutoSize = true }, control);
        return control;
    }

    /// <summary>
    /// A row of the editor: its label, then its controls with room after each for an error icon.
    /// </summary>
    private void AddRow(Control label, params Control[] controls)
    {
        // Rows are placed in the order they are added: the third row (_rows 2) sits at y 60. The
        // label is 3 pixels lower to line up with the text.
        var y = 6 + _rows++ * RowHeight;
        label.Location = new Point(6, y + 3);
        _editor.Controls.Add(label);
        // Controls start at x 280, and each is followed by its width plus 24. A 50-pixel bit box
        // at 280 puts the next control at 354.
        var x = 280;
        foreach (var control in controls)
        {
            control.Location = new Point(x, y);
            _editor.Controls.Add(control);
            x += control.Width + 24;
        }
    }

    private void Display(Control control, string property, string member) =>
        control.DataBindings.Add(property, _variable, member, true, DataSourceUpdateMode.Never);

    private void Bind(Control control, string property, string member, Func<object, object> change, bool onChange = false)
    {
        var binding = control.DataBindings.Add(property, _variable, member, true,
            onChange ? DataSourceUpdateMode.OnPropertyChanged : DataSourceUpdateMode.OnValidation);
        // The member must name a public property of VariableViewModel, since Parse reads the value
        // shown through it.
        var shown = typeof(VariableViewModel).GetProperty(member);
        binding.Parse += (_, e) =>
        {
            // A value taken unchanged, as a binding also writes back what it has just shown, is no edit.
            if (Convert.ToString(e.Value) == Convert.ToString(shown.GetValue(Variable)) && Variable[member].Length == 0)
            {
                e.Value = shown.GetValue(Variable);
                return;
            }

            // What the presenter hands back is what the view model receives, so the presenter can
            // replace the value entered.
            e.Value = change(e.Value);
        };
    }
}
