// Stand-in for the vendor library OwenFormatTreePacker: packs an object tree, little-endian, as
// object = type (1), instance id (2), attribute count (1), child count (2), the attributes, the children;
// attribute = id (1), value type (1), value length (2), the value.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OwenFormatTreePacker
{
    public class FormatPacker
    {
        public IEnumerable<byte> PackObj(FormatObject formatObject)
        {
            var bytes = new List<byte> { formatObject.TypeId };
            bytes.AddRange(BitConverter.GetBytes(formatObject.InstanceId));
            bytes.Add(checked((byte)formatObject.Attibutes.Count));
            bytes.AddRange(BitConverter.GetBytes(checked((ushort)formatObject.ChildFormatObjects.Count)));
            foreach (var attribute in formatObject.Attibutes)
            {
                var value = attribute.Value.ToArray();
                bytes.Add(attribute.Id);
                bytes.Add(attribute.ValueType);
                bytes.AddRange(BitConverter.GetBytes(checked((ushort)value.Length)));
                bytes.AddRange(value);
            }
            foreach (var child in formatObject.ChildFormatObjects)
            {
                bytes.AddRange(PackObj(child));
            }
            return bytes;
        }
    }
}
