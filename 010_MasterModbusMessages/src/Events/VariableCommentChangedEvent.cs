/*
 * Immutable event that carries a variable's new comment text with the variable and device Guids.
 * The constructor stores a null or empty comment unchanged.
 */
using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    public sealed class VariableCommentChangedEvent : Event
    {
        public string Comment { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public VariableCommentChangedEvent (string comment, Guid variableUniqueId, Guid deviceUniqueId)
        {
            Comment = comment;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
