using System;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Decorator that runs the wrapped bit processor and mirrors its outcome onto the view model's Bit error
/// and text.
/// </summary>
public sealed class ShowBitErrorMessageProcessor : IValidateValueProcessor
{
    private readonly IValidateValueProcessor _changeBitProcessor;
    private readonly VariableViewModel _variableViewModel;

    public ShowBitErrorMessageProcessor(VariableViewModel variableViewModel, IValidateValueProcessor changeBitProcessor)
    {
        _changeBitProcessor = changeBitProcessor ?? throw new ArgumentNullException(nameof(changeBitProcessor));
        _variableViewModel = variableViewModel ?? throw new ArgumentNullException(nameof(variableViewModel));
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        try
        {
            var result = _changeBitProcessor.Handle(command);
            _variableViewModel.RemoveErrorMessage(nameof(_variableViewModel.Bit));
            _variableViewModel.Bit = result.Bit!.Value.ToString();
            return result;
        }
        catch (Exception e)
        {
            // The bit typed stays shown with the message; the empty result carries no bit.
            _variableViewModel.SetErrorMessage(nameof(_variableViewModel.Bit), e.Message);
            _variableViewModel.Bit = command.Bit;
            return new ChangeValueCommandResult();
        }
    }
}
