using System;
using System.Globalization;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Reads the bit the user typed; text that is no whole number fails with the bit range.
/// </summary>
internal sealed class ParseBitCommandProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;

    public ParseBitCommandProcessor(IValidateValueProcessor next = null)
    {
        _next = next;
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var result = _next?.Handle(command) ?? new ChangeValueCommandResult();
        if (!uint.TryParse(command.Bit, NumberStyles.None, CultureInfo.CurrentCulture, out var bit))
        {
            throw new InvalidOperationException(MasterModbus.Properties.Resources.BitRange);
        }

        result.Bit = bit;
        return result;
    }
}
