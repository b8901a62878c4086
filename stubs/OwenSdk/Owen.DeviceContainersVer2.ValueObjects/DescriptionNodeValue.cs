// Stand-in for the vendor library Owen.DeviceContainersVer2: one stored user value, a property of a
// parameter's descriptor.
using System;
using System.Collections.Generic;
using Owen.General;

namespace Owen.DeviceContainersVer2.ValueObjects
{
    [Serializable]
    public sealed class DescriptionNodeValue : ValueObject<DescriptionNodeValue>
    {
        public DescriptionNodeValue(int parameterId, string propertyName, string value)
        {
            ParameterId = parameterId;
            PropertyName = propertyName;
            Value = value;
        }

        public int ParameterId { get; }

        public string PropertyName { get; }

        public string Value { get; }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return ParameterId;
            yield return PropertyName;
            yield return Value;
        }
    }
}
