using System;
using Owen.General;

namespace ElreVio.Visualization.Domain.Events;

/// <summary>
/// A loaded or pasted value refers to a variable by its id: the handler puts the variable (or the default)
/// into the target's field.
/// </summary>
public sealed class VariableReferenceNotResolvedEvent : DomainEvent
{
    public VariableReferenceNotResolvedEvent(Guid variableUId, RuntimeFieldHandle fieldHandle, object target, object defaultPropertyValue)
    {
        VariableUId = variableUId;
        FieldHandle = fieldHandle;
        Target = target;
        DefaultPropertyValue = defaultPropertyValue;
    }

    public Guid VariableUId { get; }

    public RuntimeFieldHandle FieldHandle { get; }

    public object Target { get; }

    public object DefaultPropertyValue { get; }
}
