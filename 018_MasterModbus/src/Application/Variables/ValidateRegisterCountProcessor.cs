/*
 * Checks that a variable's register count suits its type, after first running the optional next
 * processor. A count of 0 passes for any type, 1 passes for Long or Boolean, and 2 passes for
 * Float or Long. Any other combination throws. The accepted count is written into the inner
 * result, or into a new result when there is no inner processor.
 */
using System;
using MasterModbus.Domain;
using MasterModbus.Properties;
namespace MasterModbus.Application.Variables
{
    public sealed class ValidateRegisterCountProcessor : IValidateValueProcessor
    {
        private readonly IValidateValueProcessor _next;

        public ValidateRegisterCountProcessor(IValidateValueProcessor next = null)
        {
            _next = next;
        }

        public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
        {
            // The inner chain runs before this check, so its effects have already happened if the
            // count is rejected.
            var result = _next?.Handle(command);
            var count = command.RegisterCount;
            switch (count)
            {
                case 0:
                case 1 when command.Type == VariableType.Long || command.Type == VariableType.Boolean:
                case 2 when command.Type == VariableType.Float || command.Type == VariableType.Long:
                    break;
                default:
                    // For example, Float with count 1 matches no case and throws. GetMaxRegister
                    // then takes its default branch, so the message gives the range 0 to 65534.
                    throw new InvalidOperationException(string.Format(Resources.RegisterRange, 0, GetMaxRegister(command.RegisterCount, command.Type)));
            }

            if (result != null)
            {
                result.RegisterCount = command.RegisterCount;
            }
            return result ?? new ChangeValueCommandResult {RegisterCount = command.RegisterCount};
        }
        private static uint GetMaxRegister(int count, VariableType variableType)
        {
            switch (count)
            {
                case 1 when variableType == VariableType.Long: return ushort.MaxValue;
                case 1 when variableType == VariableType.Boolean: return 4095;
                case 2: return ushort.MaxValue - 1;
                default: return variableType == VariableType.Float ? ushort.MaxValue - 1u : variableType == VariableType.Boolean ? 4095u : ushort.MaxValue;
            }
        }
    }
}
