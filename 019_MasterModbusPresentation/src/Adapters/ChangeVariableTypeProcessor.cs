using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Takes the type of the command.
/// </summary>
internal sealed class ChangeVariableTypeProcessor : IValidateValueProcessor
{
    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command) =>
        new() { VariableType = command.Type };
}
