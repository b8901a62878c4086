/*
 * Connects the WinForms editing panel for one slave device's variables to the application's
 * variable component. Choosing a device fills an observable row list for the grid and builds a
 * detail view model for the first row. Each edit handler copies the current detail fields into one
 * change command, with the edited field replaced by the new input. It then passes that command and
 * a nested chain of validation and display processors to the component. It returns the view
 * model's property so the binding shows whatever the chain wrote back. The Update* methods set a
 * single field and then set or clear that field's error message.
 */
namespace MasterModbus.Presentation.Adapters;

using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using MasterModbus.Application;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;
using MasterModbus.Domain.Events;
using MasterModbus.Presentation.Properties;
using Owen.ExternalInterfaces;
using Owen.General;
using Nevron.UI.WinForm.Controls;
using MasterModbus.Application.BoundaryDataObjects;

/// <summary>
/// Owns the grid row list and the selected device's view model, and gives the table presenter a
/// reference to itself so the two can share them.
/// </summary>
internal sealed class SlaveDevicePresenter
{
  public SlaveDevicePresenter(IVariableComponent variableComponent
    , IDictionary<VariableType, string> typeValues
    , IDictionary<ModbusFunction, string> modbusFunctionValues
    , ISlaveDeviceRepository slaveDeviceRepository
    , IVariableModelRepository variableModelRepository
    , MasterModbus.Application.IOutputAdapter outputAdapter)
  {
    // The table presenter below receives the two display-text maps directly, so the fields only
    // need to be set for this class's own use.
    _variableComponent = variableComponent;
    _typeValues = typeValues;
    _modbusFunctionValues = modbusFunctionValues;
    _slaveDeviceRepository = slaveDeviceRepository;
    _variableModelRepository = variableModelRepository;
    _outputAdapter = outputAdapter;

    // Rows shown in the device grid; only the selected-device setter, AddNewVariableToDevice and
    // RemoveSelectedVariableFromDevice change its contents.
    TableVariableViewModels = new SourceList<VariableViewModelOfTable>();

    // Until a real device is assigned, the presenter holds a placeholder with an empty id. The
    // setter is not used here, so the row list starts empty.
    _deviceViewModel = new SlaveDeviceViewModel(Guid.Empty);

    _variableTablePresenter = new VariableTablePresenter(this, _modbusFunctionValues, _typeValues);
  }

  public SourceList<VariableViewModelOfTable> TableVariableViewModels { get; }

  /// <summary>
  /// Assigning a device replaces the whole grid content and the detail panel in one step.
  /// </summary>
  public SlaveDeviceViewModel SelectedDeviceViewModel
  {
    get => _deviceViewModel;
    set
    {
      _deviceViewModel = value;

      // Clearing before AddRange means rows from the previous device never mix with the new ones.
      TableVariableViewModels.Clear();
      TableVariableViewModels.AddRange(_variableComponent.GetDeviceVariables(value.DeviceUniqueId).Select(_variableTablePresenter.CreateVariableViewModelOfTable));
      // An empty device gets empty placeholders instead of null, so the detail builder on the next
      // line still receives an id to look up.
      value.SelectedVariableOfTable = TableVariableViewModels.ElementAtOrDefault(0) ?? VariableViewModelOfTable.AsEmpty();
      value.SelectedVariable = CreateVariableViewModel(value.SelectedVariableOfTable.VariableUId, value.DeviceUniqueId);
    }
  }

  /// <summary>
  /// Clears only the selection on the current device model. The grid rows stay as they are.
  /// </summary>
  public void ResetDeviceViewModel()
  {
    _deviceViewModel.SelectedVariable = VariableViewModel.AsEmpty();
    _deviceViewModel.SelectedVariableOfTable = VariableViewModelOfTable.AsEmpty();
  }

  /// <summary>
  /// Two items whose positions 0 and 1 map to register counts 1 and 2 through
  /// ConvertRegisterCountFromIndex.
  /// </summary>
  internal static object[] CreateRegisterCountValues()
    => new object[] { new NListBoxItem("1"), new NListBoxItem("2") };

  internal VariableViewModel CreateVariableViewModel(Guid variableUniqueId, Guid deviceUniqueId)
  {
    var variableData = _variableComponent.GetVariable(variableUniqueId);
    return CreateVariableViewModel(variableData, deviceUniqueId);
  }

  /// <summary>
  /// Adds the row for the device passed in, which need not be SelectedDeviceViewModel, and does not
  /// move the current selection to the new row.
  /// </summary>
  internal void AddNewVariableToDevice(SlaveDeviceViewModel deviceViewModel)
  {
    var variableData = _variableComponent.AddNewVariableToDevice(deviceViewModel.DeviceUniqueId);

    var viewModelOfTable = _variableTablePresenter.CreateVariableViewModelOfTable(variableData);

    TableVariableViewModels.Add(viewModelOfTable);
  }

  /// <summary>
  /// Works on whatever row is currently selected; with the empty placeholder selected, its id is
  /// what reaches the component.
  /// </summary>
  internal void RemoveSelectedVariableFromDevice()
  {
    var deviceViewModel = SelectedDeviceViewModel;
    var viewModelOfTable = deviceViewModel.SelectedVariableOfTable;

    // The component removal happens first, so if it throws, the selection and the grid row are
    // left unchanged.
    _variableComponent.RemoveVariableFromDeviceByUniqueId(viewModelOfTable.VariableUId, deviceViewModel.DeviceUniqueId);

    // Selection is set to empty placeholders before the row leaves the list, so after this call
    // the device model refers to no variable.
    deviceViewModel.SelectedVariableOfTable = VariableViewModelOfTable.AsEmpty();
    deviceViewModel.SelectedVariable = VariableViewModel.AsEmpty();

    TableVariableViewModels.Remove(viewModelOfTable);

    // The intersection list is replaced with a new empty list rather than being filtered.
    deviceViewModel.IntersectedVariables = new List<VariableViewModelOfTable>();
  }

  /// <summary>
  /// A null result from the component means no command variable was chosen, and it is shown as the
  /// not-selected text.
  /// </summary>
  internal void SelectVariableAsCommand(VariableViewModel variableViewModel)
  {
    try
    {
      var variableAsCommand = _variableComponent.SelectVariableAsCommand(variableViewModel.VariableUniqueId, variableViewModel.DeviceUniqueId);

       // A cancelled selection skips this update, so the view model keeps the command name it
       // already had.
       UpdateVariableViewModelByVariableAsCommand(variableViewModel, variableAsCommand ?? MasterModbus.Properties.Resources.NotSelected);
    }
    catch (OperationCanceledException)
    {
      // ignore
    }
  }

  /// <summary>
  /// Shared setter used to display the command variable's name and its validation state; a null
  /// message clears the error on that field.
  /// </summary>
  internal void UpdateVariableViewModelByVariableAsCommand(VariableViewModel viewModel, string variableNameAsCommand, string? errorMessage = null)
  {
    viewModel.VariableNameAsCommand = variableNameAsCommand;
    
    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.VariableNameAsCommand));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.VariableNameAsCommand), errorMessage);
    }
  }

  /// <summary>
  /// Handles a type change from the type combo box; newValue is the list index, and a null device
  /// model throws before anything is changed.
  /// </summary>
  public object ConvertVariableTypeToIndex(object newValue, VariableViewModel viewModel, SlaveDeviceViewModel? deviceViewModel)
  {
    ArgumentNullException.ThrowIfNull(deviceViewModel);
    
    var variableType = ConvertVariableTypeFromIndex(newValue);

    // Float uses two registers; every other type uses one.
    var bitSize = (variableType == VariableType.Float) ? 2 : 1;

    // Chain for a type edit. The outer stage shows the type error, then the grid is refreshed for
    // overlapping addresses, and the overlap is checked by type. Finally every other field is
    // revalidated together, with the type change itself as the last member of that group.
    var processor = new ShowVariableTypeErrorMessageProcessor(viewModel, this, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateAddressIntersectingByTypeProcessor(_outputAdapter, new AndValidateProcessor(new ShowRegisterErrorMessageProcessor(viewModel, new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null))), new ShowBitErrorMessageProcessor(viewModel, new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null))), new ShowRegisterCountErrorMessageProcessor(viewModel, this, new ValidateRegisterCountProcessor(null)), new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new ChangeModbusFunctionProcessor()), new ShowVariableNameErrorMessageProcessor(viewModel, this, new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null)), new ChangeVariableTypeProcessor()))));

    // The function list is narrowed before the command is built, so index 0 below refers to the
    // first function allowed for the new type, not to the old list.
    viewModel.FunctionValues = GetModbusFunctionsByVariableType(variableType).ToList();

    // The function is reset to the first entry of the list just narrowed to this type, because the
    // previously selected function may not be valid for the new type. Bit size is 2 for Float
    // and 1 otherwise, and it stands in the register-count slot of the command.
    var command = new ChangeValueCommand(variableType, viewModel.Name, viewModel.Register, bitSize, viewModel.Bit, ConvertModbusFunctionFromIndex(0, viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));
    _variableComponent.SetVariableType(command, processor);

    // TypeSelectedIndex is read after the component call, so the binding receives whatever the
    // chain set, or the old index if nothing was written.
    return viewModel.TypeSelectedIndex;
  }

  /// <summary>
  /// Applies a type to the detail panel's visibility flags and labels. For example, Float hides the
  /// bit label, the bit box and the register-count box.
  /// </summary>
  public void UpdateVariableViewModelByType(VariableType type, VariableViewModel viewModel, string? errorMessage = null)
  {
    viewModel.BitLabelVisible = GetBitLabelVisible(type);
    viewModel.BitLabelText = GetBitLabelText(type);
    viewModel.BitTextBoxVisible = GetBitTextBoxVisible(type);
    viewModel.RegisterCountTextBoxVisible = GetRegisterCountTextBoxVisible(type);
    // The index is -1 when the type has no display text or that text is missing from TypeValues,
    // because IndexOf reports a miss as -1.
    viewModel.TypeSelectedIndex = _typeValues.TryGetValue(type, out var typeText)
      ? viewModel.TypeValues.IndexOf(typeText)
      : -1;

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.TypeSelectedIndex));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.TypeSelectedIndex), errorMessage);
    }
  }

  /// <summary>
  /// Register edit handler; the raw input goes into the command as text and is parsed inside the
  /// chain, not here.
  /// </summary>
  public object ConvertToRegister(object register, VariableViewModel viewModel, SlaveDeviceViewModel deviceViewModel)
  {
    var variableType = ConvertVariableTypeFromIndex(viewModel.TypeSelectedIndex);

    // The register-count combo index is turned into a count by adding one. For example, selected
    // index 1 becomes a count of 2.
    var command = new ChangeValueCommand(variableType, viewModel.Name, register.ToString() ?? string.Empty, ConvertRegisterCountFromIndex(Convert.ToInt32(viewModel.RegisterCountSelectedIndex)), viewModel.Bit, ConvertModbusFunctionFromIndex(viewModel.FunctionSelectedIndex, viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));

    // Here the register range check inside the group is not wrapped in its own display stage,
    // because the outermost stage already shows register errors.
    var processor = new ShowRegisterErrorMessageProcessor(viewModel, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateVariableAddressIntersectingProcessor(_slaveDeviceRepository, _outputAdapter, new AndValidateProcessor(new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null)), new ShowBitErrorMessageProcessor(viewModel, new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null))), new ShowRegisterCountErrorMessageProcessor(viewModel, this, new ValidateRegisterCountProcessor(null)), new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new ChangeModbusFunctionProcessor()), new ShowVariableTypeErrorMessageProcessor(viewModel, this, new ChangeVariableTypeProcessor()), new ShowVariableNameErrorMessageProcessor(viewModel, this, new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null))))));
    _variableComponent.SetVariableRegister(command, processor);

    // Returns the view model's register text after the chain has run, not the raw input.
    return viewModel.Register;
  }

  /// <summary>
  /// Writes back the register as decimal text, for example 40 becomes "40", so the box shows the
  /// parsed value.
  /// </summary>
  public void UpdateVariableViewModelByRegister(uint register, VariableViewModel viewModel, string? errorMessage = null)
  {
    viewModel.Register = register.ToString();

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.Register));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.Register), errorMessage);
    }
  }

  /// <summary>
  /// Register-count edit handler; selectedIndex is the combo position, converted to a count with
  /// the same plus-one rule.
  /// </summary>
  public object ConvertToRegisterCount(object selectedIndex, VariableViewModel viewModel, SlaveDeviceViewModel deviceViewModel)
  {
    var variableType = ConvertVariableTypeFromIndex(viewModel.TypeSelectedIndex);

    var command = new ChangeValueCommand(variableType, viewModel.Name, viewModel.Register, ConvertRegisterCountFromIndex(Convert.ToInt32(selectedIndex)), viewModel.Bit, ConvertModbusFunctionFromIndex(viewModel.FunctionSelectedIndex, viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));

    // The count stage leads both the outer display and the group of checks, and the remaining
    // fields are revalidated alongside it.
    var processor = new ShowRegisterCountErrorMessageProcessor(viewModel, this, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateVariableAddressIntersectingProcessor(_slaveDeviceRepository, _outputAdapter, new AndValidateProcessor(new ValidateRegisterCountProcessor(null), new ShowRegisterErrorMessageProcessor(viewModel, new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null))), new ShowBitErrorMessageProcessor(viewModel, new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null))), new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new ChangeModbusFunctionProcessor()), new ShowVariableTypeErrorMessageProcessor(viewModel, this, new ChangeVariableTypeProcessor()), new ShowVariableNameErrorMessageProcessor(viewModel, this, new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null))))));
    _variableComponent.SetVariableRegisterCount(command, processor);

    return viewModel.RegisterCountSelectedIndex;
  }

  /// <summary>
  /// Stores a count as a combo index by subtracting one. For example, a count of 1 selects index 0,
  /// and a count of 0 gives -1, which selects nothing.
  /// </summary>
  internal void UpdateVariableViewModelByRegisterCount(int registerCount, VariableViewModel viewModel, string? errorMessage = null)
  {
    viewModel.RegisterCountSelectedIndex = ConvertRegisterCountToIndex(registerCount);

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.RegisterCountSelectedIndex));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.RegisterCountSelectedIndex), errorMessage);
    }
  }

  /// <summary>
  /// Bit edit handler; the bit is passed on as text, and the command's visibility flag is true only
  /// for Boolean, which is when the bit box is shown.
  /// </summary>
  public object ConvertToBit(object bit, VariableViewModel viewModel, SlaveDeviceViewModel deviceViewModel)
  {
    var variableType = ConvertVariableTypeFromIndex(viewModel.TypeSelectedIndex);

    var command = new ChangeValueCommand(variableType, viewModel.Name, viewModel.Register, ConvertRegisterCountFromIndex(Convert.ToInt32(viewModel.RegisterCountSelectedIndex)), bit.ToString() ?? string.Empty, ConvertModbusFunctionFromIndex(viewModel.FunctionSelectedIndex, viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));

    var processor = new ShowBitErrorMessageProcessor(viewModel, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateVariableAddressIntersectingProcessor(_slaveDeviceRepository, _outputAdapter, new AndValidateProcessor(new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null)), new ShowRegisterErrorMessageProcessor(viewModel, new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null))), new ShowRegisterCountErrorMessageProcessor(viewModel, this, new ValidateRegisterCountProcessor(null)), new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new ChangeModbusFunctionProcessor()), new ShowVariableTypeErrorMessageProcessor(viewModel, this, new ChangeVariableTypeProcessor()), new ShowVariableNameErrorMessageProcessor(viewModel, this, new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null))))));
    _variableComponent.SetVariableBit(command, processor);
    return viewModel.Bit;
  }

  /// <summary>
  /// Writes back the bit as decimal text, for example 3 becomes "3".
  /// </summary>
  internal void UpdateVariableViewModelByBit(uint bit, VariableViewModel viewModel, string? errorMessage = null)
  {
    viewModel.Bit = bit.ToString();

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.Bit));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.Bit), errorMessage);
    }
  }

  /// <summary>
  /// Function edit handler; listItemIndex points into the narrowed FunctionValues list, not into
  /// the full function map.
  /// </summary>
  public object ConvertToFunctionIndex(object listItemIndex, VariableViewModel viewModel, SlaveDeviceViewModel deviceViewModel)
  {
    var variableType = ConvertVariableTypeFromIndex(viewModel.TypeSelectedIndex);

    var command = new ChangeValueCommand(variableType, viewModel.Name, viewModel.Register, ConvertRegisterCountFromIndex(Convert.ToInt32(viewModel.RegisterCountSelectedIndex)), viewModel.Bit, ConvertModbusFunctionFromIndex(Convert.ToInt32(listItemIndex), viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));

    var processor = new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateVariableAddressIntersectingProcessor(_slaveDeviceRepository, _outputAdapter, new AndValidateProcessor(new ChangeModbusFunctionProcessor(), new ShowBitErrorMessageProcessor(viewModel, new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null))), new ShowRegisterErrorMessageProcessor(viewModel, new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null))), new ShowRegisterCountErrorMessageProcessor(viewModel, this, new ValidateRegisterCountProcessor(null)), new ShowVariableTypeErrorMessageProcessor(viewModel, this, new ChangeVariableTypeProcessor()), new ShowVariableNameErrorMessageProcessor(viewModel, this, new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null))))));
    _variableComponent.SetModbusFunction(command, processor);

    return viewModel.FunctionSelectedIndex;
  }

  /// <summary>
  /// Besides the index, the chosen function decides the period label text and whether the
  /// write-on-change option is visible.
  /// </summary>
  public void UpdateVariableViewModelByFunction(ModbusFunction function, VariableViewModel viewModel, string? errorMessage = null)
  {
    // The index is -1 when the function has no display text or is not among the functions
    // currently offered for this type.
    viewModel.FunctionSelectedIndex = _modbusFunctionValues.TryGetValue(function, out var functionText)
      ? viewModel.FunctionValues.IndexOf(functionText)
      : -1;
    
    viewModel.PeriodLabelText = GetPeriodLabelTextByFunction(function);
    viewModel.ByChangingVisible = IsWritingFunction(function);

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.FunctionSelectedIndex));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.FunctionSelectedIndex), errorMessage);
    }
  }

  /// <summary>
  /// Period edit: input equal to the disabled text turns polling off. Other input is parsed by the
  /// component and applied as the new period.
  /// </summary>
  public object ChangePeriod(object period, VariableViewModel viewModel)
  {
    if (Equals(period, Resources.PeriodDisabled))
    {
      // This path never calls ParsePeriod, so the disabled text is not rejected as a number.
      _variableComponent.DisablePollingPeriod(viewModel.VariableUniqueId, viewModel.DeviceUniqueId);
      viewModel.RemoveErrorMessage(nameof(viewModel.Period));
      return Resources.PeriodDisabled;
    }

    try
    {
      var convertedPeriod = _variableComponent.ParsePeriod(period);
      _variableComponent.ChangePollingPeriod(convertedPeriod, viewModel.VariableUniqueId, viewModel.DeviceUniqueId);
      viewModel.RemoveErrorMessage(nameof(viewModel.Period));
      return convertedPeriod;
    }
    catch (InvalidOperationException error)
    {
      viewModel.SetErrorMessage(nameof(viewModel.Period), error.Message);
    }

    // On a parse failure the raw input is returned, so the box keeps what was typed next to the
    // error message.
    return period;
  }

  /// <summary>
  /// Convert.ToBoolean turns a null value into false and throws for strings other than true or
  /// false; the input is returned unchanged.
  /// </summary>
  public object ChangeByChanging(object byChanging, VariableViewModel viewModel)
  {
    _variableComponent.SetWritingByChanging(Convert.ToBoolean(byChanging), viewModel.VariableUniqueId, viewModel.DeviceUniqueId);
    return byChanging;
  }

  /// <summary>
  /// Name edit handler; the new name goes into the command as text, and the other fields come from
  /// the detail view model.
  /// </summary>
  public object ChangeVariableName(object name, VariableViewModel viewModel, SlaveDeviceViewModel deviceViewModel)
  {
    var variableType = ConvertVariableTypeFromIndex(viewModel.TypeSelectedIndex);

    var command = new ChangeValueCommand(variableType, name.ToString() ?? string.Empty, viewModel.Register, ConvertRegisterCountFromIndex(Convert.ToInt32(viewModel.RegisterCountSelectedIndex)), viewModel.Bit, ConvertModbusFunctionFromIndex(viewModel.FunctionSelectedIndex, viewModel.FunctionValues), viewModel.VariableUniqueId, viewModel.DeviceUniqueId, GetBitTextBoxVisible(variableType));

    // Unlike the other edits, the name check sits at the front of the group. The overlap check,
    // the grid refresh and the remaining field checks sit in a nested register display stage after
    // it.
    var processor = new ShowVariableNameErrorMessageProcessor(viewModel, this, new AndValidateProcessor(new ValidateVariableNameProcessor(_slaveDeviceRepository, _variableModelRepository, _outputAdapter, null), new ShowRegisterErrorMessageProcessor(viewModel, new UpdateTableByAddressIntersectingProcessor(deviceViewModel, this, new ValidateVariableAddressIntersectingProcessor(_slaveDeviceRepository, _outputAdapter, new AndValidateProcessor(new ShowBitErrorMessageProcessor(viewModel, new ValidateBitRangeProcessor(new ParseBitCommandProcessor(null))), new ShowRegisterErrorMessageProcessor(viewModel, new ValidateRegisterRangeProcessor(new ParseRegisterCommandProcessor(null))), new ShowRegisterCountErrorMessageProcessor(viewModel, this, new ValidateRegisterCountProcessor(null)), new ShowModbusFunctionErrorMessageProcessor(viewModel, this, new ChangeModbusFunctionProcessor()), new ShowVariableTypeErrorMessageProcessor(viewModel, this, new ChangeVariableTypeProcessor())))))));
    _variableComponent.SetVariableName(command, processor);

    // Returns the name stored in the view model after the chain has run.
    return viewModel.Name;
  }

  internal void UpdateVariableViewModelByName(string name, VariableViewModel viewModel, string? errorMessage = null)
  {
    viewModel.Name = name;

    if (errorMessage is null)
    {
      viewModel.RemoveErrorMessage(nameof(viewModel.Name));
    }
    else
    {
      viewModel.SetErrorMessage(nameof(viewModel.Name), errorMessage);
    }
  }

  /// <summary>
  /// Comment edit: any exception from the component is shown on the comment field, and the input is
  /// always returned as typed.
  /// </summary>
  internal object ChangeComment(object value, VariableViewModel viewModel)
  {
    try
    {
      _variableComponent.SetVariableComment(value.ToString() ?? string.Empty, viewModel.VariableUniqueId, viewModel.DeviceUniqueId);
      viewModel.RemoveErrorMessage(nameof(viewModel.Comment));
    }
    catch (Exception error)
    {
      viewModel.SetErrorMessage(nameof(viewModel.Comment), error.Message);
    }

    return value;
  }

  /// <summary>
  /// Creates a bare device view model for the id; no variables are loaded until it is assigned to
  /// SelectedDeviceViewModel.
  /// </summary>
  internal SlaveDeviceViewModel CreateSlaveDeviceViewModel(Guid deviceUId)
    => new (deviceUId);

  /// <summary>
  /// The columns are produced lazily, so each enumeration creates new column objects. Each one
  /// binds to a row property by name, so renaming a VariableViewModelOfTable property breaks its
  /// column.
  /// </summary>
  internal IEnumerable<DataGridViewColumn> CreateDataGridColumns()
  {
    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.VariableColumnName,
      Width = 100,
      DataPropertyName = nameof(VariableViewModelOfTable.Name),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.VariableTypeColumnName,
      Width = 100,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.VariableType),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.RegisterColumnName,
      Width = 80,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.Register),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.BitColumnName,
      Width = 80,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.Bit),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.FunctionColumnName,
      Width = 80,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.Function),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Properties.Resources.PeriodColumnName,
      Width = 80,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.Period),
    };

    yield return new DataGridViewTextBoxColumn()
    {
      HeaderText = Owen.ExternalInterfaces.Properties.Resources.String10,
      Width = 150,
      DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter },
      DataPropertyName = nameof(VariableViewModelOfTable.Comment),
    };
  }

  /// <summary>
  /// Sends register, function, period, type, comment and name change events to the matching grid
  /// update in the table presenter. Union combines the six registrations into one IDisposable
  /// returned to the caller.
  /// </summary>
  internal IDisposable RegisterVariableDomainEvents()
  {
    return DomainEvents.RegisterHandler<RegisterChangedEvent>(_variableTablePresenter.UpdateRegister)
      .Union(DomainEvents.RegisterHandler<ModbusFunctionChangedEvent>(_variableTablePresenter.UpdateFunction))
      .Union(DomainEvents.RegisterHandler<PeriodChangedEvent>(_variableTablePresenter.UpdatePeriod))
      .Union(DomainEvents.RegisterHandler<VariableTypeChangedEvent>(_variableTablePresenter.UpdateVariableType))
      .Union(DomainEvents.RegisterHandler<VariableCommentChangedEvent>(_variableTablePresenter.UpdateComment))
      .Union(DomainEvents.RegisterHandler<VariableNameChangedEvent>(_variableTablePresenter.UpdateName));
  }

  /// <summary>
  /// Boolean variables get only coil and discrete-input functions, Long and Float get register
  /// functions, and OxO6 (preset single register) is offered for Long only. An enum value not listed here
  /// throws NotSupportedException when the sequence is enumerated.
  /// </summary>
  private IEnumerable<string> GetModbusFunctionsByVariableType(VariableType variableType)
  {
    // The result keeps the enumeration order of the function map, which fixes which function
    // becomes index 0 after a type change.
    return _modbusFunctionValues
      .Where(item => item.Key switch
      {
        ModbusFunction.OxO1 => variableType == VariableType.Boolean,
        ModbusFunction.OxO2 => variableType == VariableType.Boolean,
        ModbusFunction.OxO3 => variableType == VariableType.Long || variableType == VariableType.Float,
        ModbusFunction.OxO4 => variableType == VariableType.Long || variableType == VariableType.Float,
        ModbusFunction.OxO5 => variableType == VariableType.Boolean,
        ModbusFunction.OxO6 => variableType == VariableType.Long,
        ModbusFunction.OxOf => variableType == VariableType.Boolean,
        ModbusFunction.Ox1O => variableType == VariableType.Long || variableType == VariableType.Float,
        ModbusFunction.None =>  false,
        _ => throw new NotSupportedException(),
      })
      .Select(item => item.Value);
  }

  /// <summary>
  /// Float is the type for which the label is hidden, since the switch shows it only for Boolean
  /// and Long.
  /// </summary>
  private static bool GetBitLabelVisible(VariableType variableType)
    => variableType switch
    {
      VariableType.Boolean => true,
      VariableType.Long => true,
      _ => false,
    };

  /// <summary>
  /// For Long the same label shows register-count text instead of bit text.
  /// </summary>
  private static string GetBitLabelText(VariableType variableType)
    => variableType switch
    {
      VariableType.Boolean => Properties.Resources.BitLabelText,
      VariableType.Long => Properties.Resources.RegisterCountLabelText,
      _ => string.Empty,
    };

  /// <summary>
  /// Also used as the last argument of every change command, so the command shows whether the bit
  /// field applies.
  /// </summary>
  private static bool GetBitTextBoxVisible(VariableType variableType)
    => variableType == VariableType.Boolean;

  /// <summary>
  /// Writing functions get a writing-period caption; any other function, None included, gets the
  /// reading caption.
  /// </summary>
  private static string GetPeriodLabelTextByFunction(ModbusFunction function)
    => IsWritingFunction(function) ? Properties.Resources.WritingFunctionPeriodLabelText : Properties.Resources.ReadingFunctionPeriodLabelText;

  /// <summary>
  /// Exactly four functions count as writing: OxO5, OxO6, OxOf and Ox1O.
  /// </summary>
  private static bool IsWritingFunction(ModbusFunction function)
      => function == ModbusFunction.OxO5
      || function == ModbusFunction.OxO6
      || function == ModbusFunction.OxOf
      || function == ModbusFunction.Ox1O;

  /// <summary>
  /// Only Long offers a register count; Boolean and Float hide that box.
  /// </summary>
  private static bool GetRegisterCountTextBoxVisible(VariableType variableType)
    => variableType == VariableType.Long;

  /// <summary>
  /// A negative period means polling is off and shows the disabled text; zero or more shows the
  /// number, for example 500 gives "500".
  /// </summary>
  private static string ConvertVariablePeriodTo(int period)
    => period >= 0 ? period.ToString() : Resources.PeriodDisabled;

  /// <summary>
  /// Combo position to register count: position 0 gives 1, position 1 gives 2.
  /// </summary>
  private static int ConvertRegisterCountFromIndex(int listItemIndex)
      => listItemIndex + 1;

  /// <summary>
  /// Inverse of the conversion above: a count of 2 gives position 1.
  /// </summary>
  private static int ConvertRegisterCountToIndex(int registerCount)
      => registerCount - 1;

  /// <summary>
  /// Takes the type at that position in the type map. This matches TypeSelectedIndex only because
  /// TypeValues is built from the same map's values in the same order. An out-of-range index such
  /// as -1 yields the enum's default value.
  /// </summary>
  private VariableType ConvertVariableTypeFromIndex(object index)
    => _typeValues.ElementAtOrDefault(Convert.ToInt32(index)).Key;

  /// <summary>
  /// Looks up the display text by position in the list given, then maps that text back to its
  /// function by a culture-aware comparison.
  /// </summary>
  private ModbusFunction ConvertModbusFunctionFromIndex(int index, IEnumerable<string> functionValues)
  {
    var functionValue = functionValues.ElementAtOrDefault(index);

    // Text at the index that matches no function, for example at index -1, gives None, which the
    // function stage of the chain refuses.
    return _modbusFunctionValues.FirstOrDefault(item => string.Equals(functionValue, item.Value, StringComparison.CurrentCulture)).Key;
  }

  /// <summary>
  /// Builds the detail panel for one stored variable, so every combo index, label and visibility
  /// flag matches the stored type and function.
  /// </summary>
  private VariableViewModel CreateVariableViewModel(VariableModelData variableData, Guid deviceUniqueId)
  {
    // The type list holds every type's text in map order, while the function list is narrowed to
    // the stored type.
    var typesValues = _typeValues.Values.ToList();
    var variableType = _typeValues.TryGetValue(variableData.Type, out var value) ? value : string.Empty;

    var modbusFunctionValues = GetModbusFunctionsByVariableType(variableData.Type).ToList();

    // A function with no display text becomes empty text here before the search for its index.
    var selectedFunction = _modbusFunctionValues.TryGetValue(variableData.Function, out value) ? value : string.Empty;

    // An empty command id shows the not-selected text without asking the component for a name.
    var variableNameAsCommand = Equals(variableData.VariableAsCommand, Guid.Empty) ? MasterModbus.Properties.Resources.NotSelected : _variableComponent.GetVariableNameAsCommand(variableData.VariableAsCommand);

    var viewModel = new VariableViewModel(variableData.UniqueId, deviceUniqueId)

    {
      TypeValues = typesValues,
      TypeSelectedIndex = typesValues.FindIndex(item => string.Equals(variableType, item, StringComparison.CurrentCulture)),

      FunctionValues = modbusFunctionValues,
      FunctionSelectedIndex = modbusFunctionValues.FindIndex(item => string.Equals(selectedFunction, item, StringComparison.CurrentCulture)),

      Register = variableData.Register.ToString(),
      Bit = variableData.Bit.ToString(),

      Name = variableData.Name,
      Period = ConvertVariablePeriodTo(variableData.Period),
      VariableNameAsCommand = variableNameAsCommand,
      Comment = variableData.Comment,
      ByChanging = variableData.ByChanging,

      RegisterCountSelectedIndex = variableData.RegisterCount - 1,

      BitLabelVisible = GetBitLabelVisible(variableData.Type),
      BitLabelText = GetBitLabelText(variableData.Type),
      BitTextBoxVisible = GetBitTextBoxVisible(variableData.Type),

      PeriodLabelText = GetPeriodLabelTextByFunction(variableData.Function),
      ByChangingVisible = IsWritingFunction(variableData.Function),
      RegisterCountTextBoxVisible = GetRegisterCountTextBoxVisible(variableData.Type)
    };

    return viewModel;
  }

  /// <summary>
  /// Application-side entry point for all reads and writes of variables; every edit handler sends
  /// its command and processor chain here.
  /// </summary>
  private readonly IVariableComponent _variableComponent;
  /// <summary>
  /// Display text for each variable type; its order defines the positions used in the type combo
  /// box.
  /// </summary>
  private readonly IDictionary<VariableType, string> _typeValues;
  /// <summary>
  /// Display text for each Modbus function; it is narrowed per type for the function combo box and
  /// searched by text to turn a position back into a function.
  /// </summary>
  private readonly IDictionary<ModbusFunction, string> _modbusFunctionValues;
  private readonly ISlaveDeviceRepository _slaveDeviceRepository;
  private readonly IVariableModelRepository _variableModelRepository;
  private readonly MasterModbus.Application.IOutputAdapter _outputAdapter;

  /// <summary>
  /// Backing field for SelectedDeviceViewModel. It starts as a placeholder with an empty id, and
  /// ResetDeviceViewModel clears its selection.
  /// </summary>
  private SlaveDeviceViewModel _deviceViewModel;
  /// <summary>
  /// Builds and updates grid rows. It was created with this presenter, and the domain event
  /// handlers registered above call into it.
  /// </summary>
  private readonly VariableTablePresenter _variableTablePresenter;
}
