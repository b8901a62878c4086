using MasterModbus.Domain;

namespace MasterModbus.Application.Variables
{
    /// <summary>
    /// An edit together with the variable it changes, as the validation stages get it.
    /// </summary>
    public sealed class ChangeValueCommandWithVariableModel : ChangeValueCommand
    {
        public VariableModel VariableModel { get; }

        public ChangeValueCommandWithVariableModel(ChangeValueCommand command, VariableModel variableModel)
            : base(command.Type, command.Name, command.Register, command.RegisterCount, command.Bit, command.Function,
                command.VariableUid, command.DeviceUid, command.BitVisible)
        {
            VariableModel = variableModel;
        }
    }
}
