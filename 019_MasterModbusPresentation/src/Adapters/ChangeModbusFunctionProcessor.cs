using System;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;
using MasterModbus.Presentation.Properties;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Takes the function of the command if it suits the variable's type: coil and discrete-input functions
/// for a Boolean, register functions for a Long or Float (0x06, one register, for a Long only).
/// </summary>
internal sealed class ChangeModbusFunctionProcessor : IValidateValueProcessor
{
    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var suits = command.Type == VariableType.Boolean
            ? command.Function is ModbusFunction.OxO1 or ModbusFunction.OxO2 or ModbusFunction.OxO5 or ModbusFunction.OxOf
            : command.Function is ModbusFunction.OxO3 or ModbusFunction.OxO4 or ModbusFunction.Ox1O
              || command.Function == ModbusFunction.OxO6 && command.Type == VariableType.Long;
        if (!suits)
        {
            throw new InvalidOperationException(Resources.ModbusFunctionNotDefined);
        }

        return new ChangeValueCommandResult { Function = command.Function };
    }
}
