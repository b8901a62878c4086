/*
 * Immutable event that announces a variable's new polling period. Because the constructor is
 * private, it is built only through its two factory methods. WithPeriod rejects negative periods,
 * which leaves the disabled state made by AsDisabled, Period -1 with IsDisabled true, distinct
 * from any real period.
 */
using System;
using CommandProcessor;

namespace MasterModbus.Messages.Events
{
    public sealed class VariablePollingPeriodChangedEvent : Event
    {
        public bool IsDisabled { get; private set; }

        public int Period { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        private VariablePollingPeriodChangedEvent (int period, Guid variableUniqueId, Guid deviceUniqueId)
        {
            Period = period;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }

        public static VariablePollingPeriodChangedEvent WithPeriod (int period, Guid variableUniqueId, Guid deviceUniqueId)
        {
            // Zero passes this check, but a value such as -5 throws, so negative periods stay
            // reserved for the disabled marker.
            if (period < 0)
                throw new ArgumentOutOfRangeException(nameof(period));

            return new VariablePollingPeriodChangedEvent(period, variableUniqueId, deviceUniqueId);
        }

        public static VariablePollingPeriodChangedEvent AsDisabled (Guid variableUniqueId, Guid deviceUniqueId)
        {
            var result = new VariablePollingPeriodChangedEvent(-1, variableUniqueId, deviceUniqueId);

            // The private setter lets this factory set the flag after construction.
            result.IsDisabled = true;

            return result;
        }
    }
}
