using System;
using System.Collections.Generic;
using System.Linq;
using MasterModbus.Application.BoundaryDataObjects;
using MasterModbus.Domain;
using MasterModbus.Domain.Events;
using MasterModbus.Presentation.Properties;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Makes the rows of the variable table and keeps them current from the variables' domain events. An event
/// of a variable the table does not show is ignored.
/// </summary>
internal sealed class VariableTablePresenter
{
    private readonly SlaveDevicePresenter _presenter;
    private readonly IDictionary<ModbusFunction, string> _functions;
    private readonly IDictionary<VariableType, string> _types;

    public VariableTablePresenter(SlaveDevicePresenter presenter, IDictionary<ModbusFunction, string> functions,
        IDictionary<VariableType, string> types)
    {
        _presenter = presenter;
        _functions = functions;
        _types = types;
    }

    /// <summary>
    /// A type or function missing from the dictionaries shows as empty text rather than failing.
    /// </summary>
    public VariableViewModelOfTable CreateVariableViewModelOfTable(VariableModelData data) => new(data.UniqueId)
    {
        Name = data.Name,
        VariableType = TypeText(data.Type),
        Register = data.Register.ToString(),
        Bit = data.Bit.ToString(),
        Function = FunctionText(data.Function),
        Period = PeriodText(data.Period),
        Comment = data.Comment
    };

    public void UpdateRegister(RegisterChangedEvent e) => Update(e.VariableUniqueId, row =>
    {
        row.Register = e.Register.Address.ToString();
        row.Bit = e.Register.BitNumber.ToString();
    });

    public void UpdateFunction(ModbusFunctionChangedEvent e) => Update(e.VariableUniqueId, row => row.Function = FunctionText(e.Function));

    public void UpdatePeriod(PeriodChangedEvent e) =>
        Update(e.VariableUniqueId, row => row.Period = PeriodText(e.Period.Disabled ? -1 : e.Period.Value));

    public void UpdateVariableType(VariableTypeChangedEvent e) => Update(e.VariableUniqueId, row => row.VariableType = TypeText(e.Type));

    public void UpdateComment(VariableCommentChangedEvent e) => Update(e.VariableUniqueId, row => row.Comment = e.Comment);

    public void UpdateName(VariableNameChangedEvent e) => Update(e.VariableUniqueId, row => row.Name = e.Name);

    private void Update(Guid variableUniqueId, Action<VariableViewModelOfTable> update)
    {
        // Rows are matched by the variable's id, and only the first match is updated.
        var row = _presenter.TableVariableViewModels.FirstOrDefault(item => item.VariableUId == variableUniqueId);
        if (row != null)
        {
            update(row);
        }
    }

    private string TypeText(VariableType type) => _types.TryGetValue(type, out var text) ? text : string.Empty;

    private string FunctionText(ModbusFunction function) => _functions.TryGetValue(function, out var text) ? text : string.Empty;

    /// <summary>
    /// A negative period is the disabled one.
    /// </summary>
    private static string PeriodText(int period) => period >= 0 ? period.ToString() : Resources.PeriodDisabled;
}
