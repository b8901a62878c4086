/*
 * Immutable event that carries a variable's new name with the variable and device Guids. Every
 * property is get-only and is set once by the constructor.
 */
using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    public sealed class VariableNameChangedEvent : Event
    {
        public string Name { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public VariableNameChangedEvent (string name, Guid variableUniqueId, Guid deviceUniqueId)
        {
            Name = name;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
