// Stand-in for the vendor library Owen.DeviceContainersVer2: an enumerated value and the string number
// where its parameter's texts start (the value's text has number StringNumber + Value).
using System.Collections.Generic;
using Owen.General;

namespace Owen.DeviceContainersVer2.ValueObjects
{
    public sealed class EnumValuePointer : ValueObject<EnumValuePointer>
    {
        public static readonly EnumValuePointer Empty = new EnumValuePointer(-1, -1);

        public EnumValuePointer(int value, int stringNumber)
        {
            Value = value;
            StringNumber = stringNumber;
        }

        public int Value { get; }

        public int StringNumber { get; }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return Value;
            yield return StringNumber;
        }
    }
}
