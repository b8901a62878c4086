/*
 * Immutable event that carries the old and new Guid of a variable's command setting, along with
 * the variable and device Guids. Every value is set once in the constructor.
 */
using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    public sealed class VariableAsCommandChangedEvent : Event
    {
        public Guid OldValue { get; }

        public Guid NewValue { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public VariableAsCommandChangedEvent (Guid oldValue, Guid newValue, Guid variableUniqueId, Guid deviceUniqueId)
        {
            OldValue = oldValue;
            NewValue = newValue;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
