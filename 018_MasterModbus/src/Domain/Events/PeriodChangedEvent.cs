using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised by VariableModel when its polling period changes or is switched off.
    /// </summary>
    public sealed class PeriodChangedEvent : DomainEvent
    {
        public Guid VariableUniqueId { get; }
        public Period Period { get; }

        public PeriodChangedEvent(Guid variableUniqueId, Period period)
        {
            VariableUniqueId = variableUniqueId;
            Period = period;
        }
    }
}
