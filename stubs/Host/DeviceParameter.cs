// Stand-in for the IDE's device parameter: one value of the device's memory, as a model fills or reads it.
using System;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class DeviceParameter : IParameter
    {
        public DeviceParameter(string name, Type type, int index, string description, bool readOnly)
        {
            Name = name;
            Type = type;
            Index = index;
            Description = description;
            ReadOnly = readOnly;
        }

        public string Name { get; }

        public Type Type { get; }

        public int Index { get; }

        public string Description { get; }

        public bool ReadOnly { get; }

        public string Value { get; set; }

        public string Address => Index < 0 ? Name : Name + "[" + Index + "]";
    }
}
