using System;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// One row of a device's variable table, as its columns show it.
/// </summary>
internal sealed class VariableViewModelOfTable : ViewModelBase
{
    public VariableViewModelOfTable(Guid variableUId)
    {
        VariableUId = variableUId;
    }

    /// <summary>
    /// The row of no variable, selected while a device has none.
    /// </summary>
    public static VariableViewModelOfTable AsEmpty() => new(Guid.Empty);

    public Guid VariableUId { get; }

    public string Name { get => Get<string>(); set => Set(value); }

    public string VariableType { get => Get<string>(); set => Set(value); }

    public string Register { get => Get<string>(); set => Set(value); }

    public string Bit { get => Get<string>(); set => Set(value); }

    public string Function { get => Get<string>(); set => Set(value); }

    public string Period { get => Get<string>(); set => Set(value); }

    public string Comment { get => Get<string>(); set => Set(value); }
}
