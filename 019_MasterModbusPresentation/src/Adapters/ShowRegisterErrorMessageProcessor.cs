/*
 * Wraps another validating processor so that register changes show their outcome on the variable
 * view model. On success it clears the Register error and displays the register from the result.
 * On any exception it sets the exception message as the Register error, puts the typed text back
 * and returns an empty result instead of rethrowing.
 */
using System;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

public sealed class ShowRegisterErrorMessageProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _changeRegisterProcessor;
    private readonly VariableViewModel _variableViewModel;

    public ShowRegisterErrorMessageProcessor(VariableViewModel variableViewModel, IValidateValueProcessor changeRegisterProcessor)
    {
        _changeRegisterProcessor = changeRegisterProcessor ?? throw new ArgumentNullException(nameof(changeRegisterProcessor));
        _variableViewModel = variableViewModel ?? throw new ArgumentNullException(nameof(variableViewModel));
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        try
        {
            var result = _changeRegisterProcessor.Handle(command);
            _variableViewModel.RemoveErrorMessage(nameof(_variableViewModel.Register));
            // If the result carries no register, Value throws InvalidOperationException, which the
            // catch below reports as a Register error.
            _variableViewModel.Register = result.Register!.Value.ToString();
            return result;
        }
        catch (Exception e)
        {
            _variableViewModel.SetErrorMessage(nameof(_variableViewModel.Register), e.Message);
            _variableViewModel.Register = command.Register;
            return new ChangeValueCommandResult();
        }
    }
}
