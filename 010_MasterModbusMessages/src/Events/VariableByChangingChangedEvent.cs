/*
 * Immutable event that reports a variable's new ByChanging flag together with the variable and
 * device Guids. Its get-only properties are filled once by the constructor.
 */
using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    public sealed class VariableByChangingChangedEvent : Event
    {
        public bool ByChanging { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public VariableByChangingChangedEvent (bool byChanging, Guid variableUniqueId, Guid deviceUniqueId)
        {
            ByChanging = byChanging;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
