// Stand-in for the vendor library Owen.DeviceContainersVer2: look-ups over descriptor items (items by
// tag, the container's name, a matching PROPERTY item).
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2
{
    public static class DescriptionItemExtensions
    {
        public static IEnumerable<DescriptionItem> GetNodes(this IEnumerable<DescriptionItem> items, string tag)
        {
            return items.Where(i => i.Tag == tag);
        }

        /// <summary>
        /// The NAME of the container's CONTAINER item.
        /// </summary>
        public static string GetContainerName(this IEnumerable<DescriptionItem> items)
        {
            return items.GetNodes("CONTAINER").Single().GetPropertyValue("NAME");
        }

        public static DescriptionItem FindPropertyNode(this IList<DescriptionItem> items, bool read, bool write,
            bool operative, bool komplexTypes, string type, int size)
        {
            string YesNo(bool value) => value ? "YES" : "NO";
            return items.GetNodes("PROPERTY").FirstOrDefault(p =>
                p.GetPropertyValue("READ") == YesNo(read) && p.GetPropertyValue("WRITE") == YesNo(write)
                && p.GetPropertyValue("OPERATIVE") == YesNo(operative)
                && p.GetPropertyValue("KOMPLEX_TYPES") == YesNo(komplexTypes)
                && p.GetPropertyValue("TYPE") == type && p.GetPropertyValue("SIZE") == size.ToString());
        }
    }
}
