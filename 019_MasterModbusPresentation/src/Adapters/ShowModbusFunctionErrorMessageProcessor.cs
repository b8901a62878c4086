using System;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Decorator that reports a Modbus function, or its failure message, to the presenter for this variable.
/// </summary>
internal sealed class ShowModbusFunctionErrorMessageProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _next;
    private readonly VariableViewModel _variableViewModel;
    private readonly SlaveDevicePresenter _presenter;

    public ShowModbusFunctionErrorMessageProcessor(VariableViewModel variableViewModel, SlaveDevicePresenter presenter, IValidateValueProcessor next)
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
            // A result without a function counts as a failure. The throw is caught below, and the
            // view then shows the command's function with the message.
            _presenter.UpdateVariableViewModelByFunction(result.Function ?? throw new InvalidOperationException(), _variableViewModel);
            return result;
        }
        catch (Exception e)
        {
            // Any exception from the inner chain ends up here; the view keeps the command's
            // function and shows the exception message.
            _presenter.UpdateVariableViewModelByFunction(command.Function, _variableViewModel, e.Message);
            // The failure is swallowed here, and the caller gets a fresh result instead of the
            // exception.
            return new();
        }
    }
}
