using System;
using System.Collections.Generic;
using System.Linq;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// The variables page of one slave device: the selected row and its editor, and the rows whose
/// registers overlap the last layout entered.
/// </summary>
internal sealed class SlaveDeviceViewModel : ViewModelBase
{
    public SlaveDeviceViewModel(Guid deviceUniqueId)
    {
        DeviceUniqueId = deviceUniqueId;
        SelectedVariable = VariableViewModel.AsEmpty();
        SelectedVariableOfTable = VariableViewModelOfTable.AsEmpty();
        IntersectedVariables = new List<VariableViewModelOfTable>();
    }

    public Guid DeviceUniqueId { get; }

    public VariableViewModel SelectedVariable { get => Get<VariableViewModel>(); set => Set(value); }

    public VariableViewModelOfTable SelectedVariableOfTable { get => Get<VariableViewModelOfTable>(); set => Set(value); }

    public List<VariableViewModelOfTable> IntersectedVariables { get => Get<List<VariableViewModelOfTable>>(); set => Set(value); }

    /// <summary>
    /// Names the overlapping variables; empty when none overlaps.
    /// </summary>
    public new string Error => string.Join(", ", IntersectedVariables.Select(variable => variable.Name));
}
