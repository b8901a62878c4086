// Stand-in for the vendor library Owen.DeviceContainersVer2: one item of a container's descriptor data,
// a tag with its opening attributes, named property values (in order) and child items.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.DeviceContainersVer2
{
    public class DescriptionItem
    {
        private readonly List<KeyValuePair<string, string>> _properties = new List<KeyValuePair<string, string>>();

        public DescriptionItem(string tag, string openingAttributes, IEnumerable<DescriptionItem> children)
        {
            Tag = tag;
            OpeningAttributes = openingAttributes;
            Children = new List<DescriptionItem>(children ?? Enumerable.Empty<DescriptionItem>());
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
            var index = _properties.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                _properties.Add(new KeyValuePair<string, string>(name, value));
            else
                _properties[index] = new KeyValuePair<string, string>(_properties[index].Key, value);
            return this;
        }
    }
}
