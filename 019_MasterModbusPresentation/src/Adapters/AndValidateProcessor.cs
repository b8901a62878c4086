using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Runs every stage on the same command, in order, and merges what they accepted. A stage that throws
/// stops the rest.
/// </summary>
internal sealed class AndValidateProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor[] _stages;

    public AndValidateProcessor(params IValidateValueProcessor[] stages)
    {
        _stages = stages;
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        var merged = new ChangeValueCommandResult();
        foreach (var stage in _stages)
        {
            var result = stage.Handle(command);
            merged.Name ??= result.Name;
            merged.Register ??= result.Register;
            merged.Bit ??= result.Bit;
            merged.Function ??= result.Function;
            merged.RegisterCount ??= result.RegisterCount;
            merged.VariableType ??= result.VariableType;
        }

        return merged;
    }
}
