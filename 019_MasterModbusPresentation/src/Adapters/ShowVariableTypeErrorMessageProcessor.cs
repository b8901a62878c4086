/*
 * Wraps the next validating processor for variable-type changes and reports the outcome through
 * the presenter. On success the variable view model is updated from the type the result returns.
 * On any exception it is updated from the command's type together with the exception message, and
 * an empty result is returned instead of rethrowing.
 */
using System;
using MasterModbus.Application.Variables;
using MasterModbus.Domain;

namespace MasterModbus.Presentation.Adapters;

internal sealed class ShowVariableTypeErrorMessageProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;
    private readonly VariableViewModel _variableViewModel;
    private readonly SlaveDevicePresenter _presenter;

    public ShowVariableTypeErrorMessageProcessor(VariableViewModel variableViewModel, SlaveDevicePresenter presenter, IValidateValueProcessor changeTypeProcessor)
    {
        _next = changeTypeProcessor ?? throw new ArgumentNullException(nameof(changeTypeProcessor));
        _variableViewModel = variableViewModel ?? throw new ArgumentNullException(nameof(variableViewModel));
        _presenter = presenter;
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        try
        {
            var result = _next.Handle(command);
            // A result without a type makes Value throw InvalidOperationException, so it is shown
            // as an error rather than escaping.
            _presenter.UpdateVariableViewModelByType(result.VariableType!.Value, _variableViewModel);
            return result;
        }
        catch (Exception e)
        {
            _presenter.UpdateVariableViewModelByType(command.Type, _variableViewModel, e.Message);
            return new();
        }
    }
}
