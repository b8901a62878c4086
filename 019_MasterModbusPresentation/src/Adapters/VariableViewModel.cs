using System;
using System.Collections.Generic;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// The editor's view of one variable: the texts and choices its controls show, which of them are shown,
/// and an error message per field. Register, bit and period hold the text as the user typed it.
/// </summary>
public sealed class VariableViewModel : ViewModelBase
{
    public VariableViewModel(Guid variableUniqueId, Guid deviceUniqueId)
    {
        VariableUniqueId = variableUniqueId;
        DeviceUniqueId = deviceUniqueId;
    }

    /// <summary>
    /// The editor of no variable: a device without variables, or none selected.
    /// </summary>
    public static VariableViewModel AsEmpty() => new(Guid.Empty, Guid.Empty)
    {
        TypeValues = new List<string>(),
        FunctionValues = new List<string>(),
        TypeSelectedIndex = -1,
        FunctionSelectedIndex = -1,
        RegisterCountSelectedIndex = -1
    };

    public Guid VariableUniqueId { get; }

    public Guid DeviceUniqueId { get; }

    public string Name { get => Get<string>(); set => Set(value); }

    public List<string> TypeValues { get => Get<List<string>>(); set => Set(value); }

    public int TypeSelectedIndex { get => Get<int>(); set => Set(value); }

    public string Register { get => Get<string>(); set => Set(value); }

    public int RegisterCountSelectedIndex { get => Get<int>(); set => Set(value); }

    public string Bit { get => Get<string>(); set => Set(value); }

    public List<string> FunctionValues { get => Get<List<string>>(); set => Set(value); }

    public int FunctionSelectedIndex { get => Get<int>(); set => Set(value); }

    /// <summary>
    /// The period as shown: its number of milliseconds, the "disabled" text, or the text typed.
    /// </summary>
    public object Period { get => Get<object>(); set => Set(value); }

    public string Comment { get => Get<string>(); set => Set(value); }

    public bool ByChanging { get => Get<bool>(); set => Set(value); }

    public string VariableNameAsCommand { get => Get<string>(); set => Set(value); }

    public bool BitLabelVisible { get => Get<bool>(); set => Set(value); }

    public string BitLabelText { get => Get<string>(); set => Set(value); }

    public bool BitTextBoxVisible { get => Get<bool>(); set => Set(value); }

    public bool RegisterCountTextBoxVisible { get => Get<bool>(); set => Set(value); }

    public string PeriodLabelText { get => Get<string>(); set => Set(value); }

    public bool ByChangingVisible { get => Get<bool>(); set => Set(value); }
}
