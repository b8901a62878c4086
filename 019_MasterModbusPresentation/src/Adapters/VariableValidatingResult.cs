using System;
using Owen.ExternalInterfaces;

namespace MasterModbus.Presentation.Adapters;

/// <summary>
/// A failed check that names the variable at fault, so that the host can lead the user to it.
/// </summary>
internal sealed class VariableValidatingResult : ValidationResult
{
    public VariableValidatingResult(string message, Guid variableUniqueId, Guid deviceUniqueId)
        : base(message)
    {
        VariableUniqueId = variableUniqueId;
        DeviceUniqueId = deviceUniqueId;
    }

    public Guid VariableUniqueId { get; }

    public Guid DeviceUniqueId { get; }
}
