/*
 * Resolves a variable reference left open after loading. It asks the host for the descriptor by
 * the event's id and writes it into the event's field on its target through reflection.
 */
using System;
using System.Reflection;
using ElreVio.Visualization.Domain.Events;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer;

public sealed class VariableReferenceNotResolvedEventHandler
{
    readonly IHostContract _host;

    public VariableReferenceNotResolvedEventHandler(IHostContract host)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public void Handle(VariableReferenceNotResolvedEvent ev)
    {
        // If the host returns null, this throws and the field keeps its old value.
        var restoredVariable = _host.GetVariableDescriptor(ev.VariableUId)
            ?? throw new InvalidOperationException();

        FieldInfo.GetFieldFromHandle(ev.FieldHandle).SetValue(ev.Target, restoredVariable);
    }
}
