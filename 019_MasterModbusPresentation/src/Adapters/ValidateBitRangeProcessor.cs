using System;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Stage that rejects a bit past Register.MaxBit where the editor shows the bit (a Boolean variable).
/// </summary>
internal sealed class ValidateBitRangeProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;

    public ValidateBitRangeProcessor(IValidateValueProcessor parseProcessor)
    {
        _next = parseProcessor ?? throw new ArgumentNullException(nameof(parseProcessor));
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var result = _next.Handle(command);
        if (command.BitVisible && result.Bit > Register.MaxBit)
        {
            throw new InvalidOperationException(MasterModbus.Properties.Resources.BitRange);
        }

        return result;
    }
}
