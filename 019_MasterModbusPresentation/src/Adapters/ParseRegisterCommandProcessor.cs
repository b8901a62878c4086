using System;
using System.Globalization;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Reads the register the user typed. Text that is no whole number fails with the register range of the
/// variable's type and count.
/// </summary>
internal sealed class ParseRegisterCommandProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;

    public ParseRegisterCommandProcessor(IValidateValueProcessor next = null)
    {
        _next = next;
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var result = _next?.Handle(command) ?? new ChangeValueCommandResult();
        if (!uint.TryParse(command.Register, NumberStyles.None, CultureInfo.CurrentCulture, out var register))
        {
            throw new InvalidOperationException(string.Format(MasterModbus.Properties.Resources.RegisterRange, 0,
                new Register(0, command.RegisterCount, 0).GetMaxRegister(command.Type)));
        }

        result.Register = register;
        return result;
    }
}
