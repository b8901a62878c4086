using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Models
{
    /// <summary>
    /// The texts of a dynamic text; two groups are equal when they hold the same texts in the same order.
    /// </summary>
    public class DynamicStringGroup : IDynamicStringGroup
    {
        public IEnumerable<DynamicString> DynamicStrings { get; set; } = Enumerable.Empty<DynamicString>();

        public IEnumerable<IDynamicString> Strings => DynamicStrings;

        public override bool Equals(object obj) => obj is DynamicStringGroup other && other.DynamicStrings.SequenceEqual(DynamicStrings);

        public override int GetHashCode() => DynamicStrings.Count();

        public override string ToString() => DynamicStrings.FirstOrDefault()?.StringValue ?? string.Empty;
    }
}
