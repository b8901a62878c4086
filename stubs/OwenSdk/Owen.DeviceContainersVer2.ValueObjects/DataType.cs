// Stand-in for the vendor library Owen.DeviceContainersVer2: a parameter's type and how it is shown.
using System;
using System.Collections.Generic;
using Owen.General;

namespace Owen.DeviceContainersVer2.ValueObjects
{
    public sealed class DataType : ValueObject<DataType>
    {
        public DataType(Type type, MappingTypeEnum mappingType)
        {
            Type = type;
            MappingType = mappingType;
        }

        public Type Type { get; }

        public MappingTypeEnum MappingType { get; }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return Type;
            yield return MappingType;
        }
    }
}
