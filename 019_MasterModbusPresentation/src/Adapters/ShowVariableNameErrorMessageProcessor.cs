/*
 * Wraps the next validating processor for variable-name changes and reports the outcome through
 * the presenter. On success it refreshes the variable view model from the result's name. On any
 * exception it refreshes the view model with the typed name and the exception message, then
 * returns an empty result instead of rethrowing.
 */
using System;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

internal sealed class ShowVariableNameErrorMessageProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;
    private readonly VariableViewModel _variableViewModel;
    private readonly SlaveDevicePresenter _presenter;

    public ShowVariableNameErrorMessageProcessor(VariableViewModel variableViewModel, SlaveDevicePresenter presenter, IValidateValueProcessor next)
    {
        _next = next ?? throw new ArgumentNullException(nameof(next));
        _variableViewModel = variableViewModel ?? throw new ArgumentNullException(nameof(variableViewModel));
        _presenter = presenter;
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        try
        {
            var result = _next.Handle(command);
            // A result without a name throws here, so it ends up in the catch branch as an error.
            _presenter.UpdateVariableViewModelByName(result.Name ?? throw new InvalidOperationException(), _variableViewModel);
            return result;
        }
        catch (Exception e)
        {
            _presenter.UpdateVariableViewModelByName(command.Name, _variableViewModel, e.Message);
            return new();
        }
    }
}
