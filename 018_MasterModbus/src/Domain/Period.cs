using System.Collections.Generic;
using Owen.General;

namespace MasterModbus.Domain
{
    /// <summary>
    /// Polling period of a variable in milliseconds; a disabled period keeps its last value.
    /// </summary>
    public sealed class Period : ValueObject<Period>
    {
        public const int Default = 1000;

        public int Value { get; }
        public bool Disabled { get; }

        public Period(int value, bool disabled = false)
        {
            Value = value;
            Disabled = disabled;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return Value;
            yield return Disabled;
        }
    }
}
