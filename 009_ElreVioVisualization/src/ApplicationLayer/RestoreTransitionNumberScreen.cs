/*
 * Handles a screen-device-discovered event. It looks up the screen by the event's id among the
 * screens given at construction, wraps it in a new PropertyValue and writes that into the event's
 * field on the event's target through reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Elements.ElementProperties;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer;

public sealed class RestoreTransitionNumberScreen
{
    readonly Dictionary<Guid, ScreenDevice> _screens;

    public RestoreTransitionNumberScreen(IEnumerable<ScreenDevice> screenDevices)
    {
        // ToDictionary throws on duplicate UniqueIds.
        _screens = screenDevices.ToDictionary(item => item.UniqueId, item => item);
    }

    public void Handle(ScreenDeviceDiscoveredEvent ev)
    {
        // An id not among the known screens throws, and the field is not written.
        if (!_screens.TryGetValue(ev.ScreenDeviceUId, out var screen))
        {
            throw new InvalidOperationException();
        }

        var property = new PropertyValue(string.Empty, Owen.ProgrammableRelay.VariableType.Undefined)
        {
            Value = screen
        };
        FieldInfo.GetFieldFromHandle(ev.FieldHandle).SetValue(ev.Target, property);
    }
}
