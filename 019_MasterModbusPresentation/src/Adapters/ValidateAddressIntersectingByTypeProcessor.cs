using System;
using MasterModbus.Application;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Stage of a type change: once the whole layout under the new type is known, the host checks it
/// against the other variables (VariableAddressesIntersectedException on an overlap) and answers the type
/// and function that go with it.
/// </summary>
internal sealed class ValidateAddressIntersectingByTypeProcessor : IValidateValueProcessor
{
    private readonly IOutputAdapter _outputAdapter;
    private readonly IValidateValueProcessor _next;

    public ValidateAddressIntersectingByTypeProcessor(IOutputAdapter outputAdapter, IValidateValueProcessor next)
    {
        _outputAdapter = outputAdapter;
        _next = next ?? throw new ArgumentNullException(nameof(next));
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var result = _next.Handle(command);
        // As with a register change, a partial layout is passed on unchecked.
        if (result.Register == null || result.Bit == null || result.Function == null || result.RegisterCount == null)
        {
            return result;
        }

        var parameters = _outputAdapter.ChangeVariableType(command.Type, result.Register.Value, result.RegisterCount.Value,
            result.Bit.Value, result.Function.Value, command.VariableUid, command.DeviceUid);
        result.VariableType = parameters.Type;
        result.Function = parameters.Function;
        return result;
    }
}
