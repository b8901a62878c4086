// Stand-in for the vendor library Owen.DeviceContainersVer2: one item of a container's description (a
// descriptor or .link file): a tag with its opening attributes (the item's name), named properties in
// their order and child items.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2
{
    public class DescriptionItem
    {
        private readonly List<KeyValuePair<string, string>> _properties;

        public DescriptionItem(string tag, IEnumerable<KeyValuePair<string, string>> properties, IEnumerable<DescriptionItem> children)
        {
            Tag = tag;
            _properties = properties?.ToList() ?? new List<KeyValuePair<string, string>>();
            Children = children?.ToList() ?? new List<DescriptionItem>();
        }

        public string Tag { get; }

        public string OpeningAttributes { get; set; }

        public IList<DescriptionItem> Children { get; }

        public IEnumerable<KeyValuePair<string, string>> Properties => _properties;

        public string GetPropertyValue(string name)
        {
            return _properties.Where(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase))
                .Select(p => p.Value).FirstOrDefault();
        }

        public DescriptionItem SetPropertyValue(string name, string value)
        {
            var index = IndexOf(name);
            if (index < 0)
            {
                _properties.Add(new KeyValuePair<string, string>(name, value));
            }
            else
            {
                _properties[index] = new KeyValuePair<string, string>(_properties[index].Key, value);
            }
            return this;
        }

        public override string ToString() => OpeningAttributes == null ? Tag : Tag + " " + OpeningAttributes;

        private int IndexOf(string name) => _properties.FindIndex(item => string.Equals(item.Key, name, StringComparison.OrdinalIgnoreCase));
    }
}
