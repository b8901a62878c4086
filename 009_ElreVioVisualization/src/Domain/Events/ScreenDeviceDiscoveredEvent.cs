using System;
using Owen.General;

namespace ElreVio.Visualization.Domain.Events;

/// <summary>A loaded or pasted transition refers to a screen by its id: the handler puts the screen into the target's field.</summary>
public sealed class ScreenDeviceDiscoveredEvent : DomainEvent
{
    public ScreenDeviceDiscoveredEvent(Guid screenDeviceUId, RuntimeFieldHandle fieldHandle, object target)
    {
        ScreenDeviceUId = screenDeviceUId;
        FieldHandle = fieldHandle;
        Target = target;
    }

    public Guid ScreenDeviceUId { get; }

    public RuntimeFieldHandle FieldHandle { get; }

    public object Target { get; }
}
