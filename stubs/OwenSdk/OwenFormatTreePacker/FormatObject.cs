// Stand-in for the vendor library OwenFormatTreePacker: one object of the packed tree (type, instance id,
// attributes, child objects); ToString gives the indented dump of the tree.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OwenFormatTreePacker
{
    public class FormatObject
    {
        public FormatObject(List<FormatObject> childFormatObjects, List<FormatAttribute> attibutes, byte typeId, ushort instanceId)
        {
            ChildFormatObjects = childFormatObjects;
            Attibutes = attibutes;
            TypeId = typeId;
            InstanceId = instanceId;
        }

        public List<FormatObject> ChildFormatObjects { get; }

        public List<FormatAttribute> Attibutes { get; }

        public byte TypeId { get; }

        public ushort InstanceId { get; }

        public override string ToString()
        {
            var dump = new StringBuilder();
            Dump(dump, "");
            return dump.ToString();
        }

        private void Dump(StringBuilder dump, string indent)
        {
            dump.AppendLine($"{indent}Object type {TypeId} id {InstanceId}");
            foreach (var attribute in Attibutes)
            {
                dump.AppendLine($"{indent}  Attribute {attribute.Id} value type {attribute.ValueType}: "
                    + string.Join(" ", attribute.Value.Select(b => b.ToString("X2"))));
            }
            foreach (var child in ChildFormatObjects)
            {
                child.Dump(dump, indent + "  ");
            }
        }
    }
}
