// Stand-in for the vendor library OwenFormatTreePacker: one attribute of a packed object (id, value-type
// byte, value bytes).
using System.Collections.Generic;
using System.Linq;

namespace OwenFormatTreePacker
{
    public class FormatAttribute
    {
        public FormatAttribute(byte id, byte valueType, IEnumerable<byte> value)
        {
            Id = id;
            ValueType = valueType;
            Value = value.ToArray();
        }

        public byte Id { get; }

        public byte ValueType { get; }

        public IEnumerable<byte> Value { get; }
    }
}
