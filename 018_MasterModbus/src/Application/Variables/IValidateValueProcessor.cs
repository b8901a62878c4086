/*
 * One link of a validation chain: it takes a command and returns its result.
 */
namespace MasterModbus.Application.Variables
{
    public interface IValidateValueProcessor
    {
        ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command);
    }
}
