using System;
using System.Collections.Generic;
using System.Linq;
using MasterModbus.Application;
using MasterModbus.Application.Variables;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// Decorator that marks in the table the variables whose registers the new layout overlaps, and clears
/// the marks once a layout passes. The overlap still fails the chain.
/// </summary>
internal sealed class UpdateTableByAddressIntersectingProcessor : IValidateValueProcessor
{
    private readonly SlaveDeviceViewModel _deviceViewModel;
    private readonly SlaveDevicePresenter _presenter;
    private readonly IValidateValueProcessor _next;

    public UpdateTableByAddressIntersectingProcessor(SlaveDeviceViewModel deviceViewModel, SlaveDevicePresenter presenter, IValidateValueProcessor next)
    {
        _deviceViewModel = deviceViewModel ?? throw new ArgumentNullException(nameof(deviceViewModel));
        _presenter = presenter;
        _next = next ?? throw new ArgumentNullException(nameof(next));
    }

    public ChangeValueCommandResult Handle(ChangeValueCommandWithVariableModel command)
    {
        try
        {
            var result = _next.Handle(command);
            _deviceViewModel.IntersectedVariables = new List<VariableViewModelOfTable>();
            return result;
        }
        catch (VariableAddressesIntersectedException error)
        {
            var intersected = error.IntersectedVariableGuids ?? new Guid[0];
            _deviceViewModel.IntersectedVariables = _presenter.TableVariableViewModels
                .Where(row => intersected.Contains(row.VariableUId)).ToList();
            throw;
        }
    }
}
