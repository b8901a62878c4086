/*
 * Checks that the register returned by the required inner processor does not exceed the highest
 * address allowed for the variable's type and register count.
 */
using System;
using MasterModbus.Domain;
using MasterModbus.Properties;
namespace MasterModbus.Application.Variables
{
    public sealed class ValidateRegisterRangeProcessor : IValidateValueProcessor
    {
        private readonly IValidateValueProcessor _next;

        public ValidateRegisterRangeProcessor(IValidateValueProcessor parseProcessor)
        {
            _next = parseProcessor ?? throw new ArgumentNullException(nameof(parseProcessor));
        }

        public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
        {
            var result = _next.Handle(command);
            // A missing register throws InvalidOperationException without a message.
            if (result.Register == null)
            {
                throw new InvalidOperationException();
            }

            // For example, Long with count 2 and register 65535 exceeds 65534 and throws, while
            // Boolean with count 1 allows registers up to 4095.
            if (result.Register > GetMaxRegister(command.RegisterCount, command.Type))
            {
                throw new InvalidOperationException(string.Format(Resources.RegisterRange, 0, GetMaxRegister(command.RegisterCount, command.Type)));
            }
            return result;
        }

        private static uint GetMaxRegister(int count, VariableType variableType)
        {
            switch (count)
            {
                case 1 when variableType == VariableType.Long: return 65535;
                case 1 when variableType == VariableType.Boolean: return 4095;
                case 2: return 65534;
                // Remaining cases, such as count 0 or Float with count 1, use the type alone:
                // Float gives 65534, Boolean 4095, and any other type 65535.
                default: return variableType == VariableType.Float ? 65534u : variableType == VariableType.Boolean ? 4095u : 65535u;
            }
        }
    }
}
