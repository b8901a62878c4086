using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its comment changes.
    /// </summary>
    public sealed class VariableCommentChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public string Comment { get; }

        /// <summary>
        /// Carries only the new comment; the old value is not kept.
        /// </summary>
        public VariableCommentChangedEvent(Guid variableUniqueId, string comment)
        {
            VariableUniqueId = variableUniqueId;
            Comment = comment;
        }
    }
}
