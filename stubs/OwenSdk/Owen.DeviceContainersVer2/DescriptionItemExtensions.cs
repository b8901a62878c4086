// Stand-in for the vendor library Owen.DeviceContainersVer2: queries and updates of description items.
// A descriptor file holds CONTAINER (NAME), STRINGS (string number=text), PROPERTIES (PROPERTY items:
// TYPE, SIZE, WRITE, MAPPING), DESCRIPTORS (DESCRIPTOR items: M0x0D parameter id, NAME, UNIT, DATA, MIN,
// MAX, STRING, READONLY), AUTOPARAM (START, EXP_OFFSET) and NODE_KAT catalogs of NODE items (VALUE,
// PROPERTY, DESCRIPTOR) and nested catalogs. A .link file holds CONTAINERS (alias=container name) and
// LINKS: LINK items with SOURCE and DESTINATION ("alias:node index or node value"), KIND, and modifiers
// (any other property) that the destination's descriptor takes. FindPropertyNode finds a matching PROPERTY item.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Owen.DeviceContainersVer2.Entities;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.DeviceContainersVer2
{
    public static class DescriptionItemExtensions
    {
        private static readonly string[] LinkEnds = { "SOURCE", "DESTINATION", "KIND" };

        public static IEnumerable<DescriptionItem> GetNodes(this IEnumerable<DescriptionItem> items, string tag)
        {
            return items.Where(item => string.Equals(item.Tag, tag, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetContainerName(this IEnumerable<DescriptionItem> items)
        {
            return items.GetNodes("CONTAINER").Single().GetPropertyValue("NAME");
        }

        /// <summary>Each item followed by all its descendants, in file order.</summary>
        public static IEnumerable<DescriptionItem> GetItemWithChildren(this IEnumerable<DescriptionItem> items)
        {
            return items.SelectMany(item => new[] { item }.Concat(item.Children.GetItemWithChildren()));
        }

        public static IEnumerable<DescriptionItem> WhereNodeContainsValue(this IEnumerable<DescriptionItem> items)
        {
            return items.Where(item => item.GetPropertyValue("VALUE") != null);
        }

        public static IEnumerable<(string Name, string Value)> GetAllPropertyValues(this DescriptionItem item)
        {
            return item.Properties.Select(property => (property.Key, property.Value));
        }

        public static IEnumerable<string> GetPropertyNamesByValue(this DescriptionItem item, string value)
        {
            return item.Properties.Where(property => string.Equals(property.Value, value, StringComparison.OrdinalIgnoreCase)).Select(property => property.Key);
        }

        /// <summary>The links that end in the container of the alias: (kind, node index or value).</summary>
        public static IEnumerable<(string Kind, string Node)> GetContainerLinksAsDestination(this DescriptionItem links, string alias)
        {
            return GetContainerLinks(links, "DESTINATION", alias);
        }

        /// <summary>The links that start in the container of the alias: (kind, node index or value).</summary>
        public static IEnumerable<(string Kind, string Node)> GetContainerLinksAsSource(this DescriptionItem links, string alias)
        {
            return GetContainerLinks(links, "SOURCE", alias);
        }

        /// <summary>Every modifier of every link with the link's destination (node index -1: given by value).</summary>
        public static IEnumerable<((string Name, string Value) Modifier, (string ContainerName, int NodeIndex, string Value) Destination)> GetAllLinksWithModifiers(this DescriptionItem links)
        {
            foreach (var link in links.Children.GetNodes("LINK"))
            {
                var (alias, node) = SplitLinkEnd(link.GetPropertyValue("DESTINATION"));
                var destination = int.TryParse(node, NumberStyles.None, CultureInfo.InvariantCulture, out var index)
                    ? (alias, index, (string)null)
                    : (alias, -1, node);
                foreach (var modifier in link.Properties.Where(property => !LinkEnds.Contains(property.Key, StringComparer.OrdinalIgnoreCase)))
                {
                    yield return ((modifier.Key, modifier.Value), destination);
                }
            }
        }

        public static IEnumerable<DescriptionItem> Clone(this IEnumerable<DescriptionItem> items)
        {
            return items.Select(item => new DescriptionItem(item.Tag, item.Properties, item.Children.Clone()) { OpeningAttributes = item.OpeningAttributes }).ToList();
        }

        /// <summary>Writes stored values into the descriptors of their parameters.</summary>
        public static void UpdateDescriptorNodeValues(this IEnumerable<DescriptionItem> items, IEnumerable<DescriptionNodeValue> values)
        {
            var descriptors = GetDescriptors(items);
            foreach (var value in values)
            {
                if (descriptors.TryGetValue(value.ParameterId, out var descriptor))
                {
                    descriptor.SetPropertyValue(value.PropertyName, value.Value);
                }
            }
        }

        /// <summary>The texts by string number (null where a number has none).</summary>
        public static IEnumerable<string> GetStrings(this IEnumerable<DescriptionItem> items, string language)
        {
            var strings = items.GetNodes("STRINGS").FirstOrDefault(item => language == null || item.OpeningAttributes == language);
            if (strings == null)
            {
                return Enumerable.Empty<string>();
            }
            var texts = strings.Properties.ToDictionary(property => int.Parse(property.Key, CultureInfo.InvariantCulture), property => property.Value);
            return Enumerable.Range(0, texts.Count == 0 ? 0 : texts.Keys.Max() + 1)
                .Select(number => texts.TryGetValue(number, out var text) && text.Length > 0 ? text : null)
                .ToList();
        }

        /// <summary>Writes the parameters' names and values into their descriptors.</summary>
        public static void UpdateFromParameterCatalogs(this IEnumerable<DescriptionItem> items, IEnumerable<ParametersCatalog> catalogs)
        {
            var descriptors = GetDescriptors(items);
            foreach (var parameter in catalogs.SelectMany(catalog => new[] { catalog }.Concat(catalog.GetAllNestedCatalogs())).SelectMany(catalog => catalog.GetParameters()))
            {
                descriptors[parameter.UniqueId].SetPropertyValue("NAME", parameter.Name).SetPropertyValue("DATA", parameter.GetValueText());
            }
        }

        /// <summary>The descriptor properties whose values differ in the other items.</summary>
        public static IEnumerable<(int ParameterId, string PropertyName, string Value)> GetDescriptorNodeDifferences(this IEnumerable<DescriptionItem> items, IEnumerable<DescriptionItem> other)
        {
            var descriptors = GetDescriptors(items);
            foreach (var changed in GetDescriptors(other))
            {
                descriptors.TryGetValue(changed.Key, out var descriptor);
                foreach (var property in changed.Value.Properties)
                {
                    if (descriptor?.GetPropertyValue(property.Key) != property.Value)
                    {
                        yield return (changed.Key, property.Key, property.Value);
                    }
                }
            }
        }

        internal static Dictionary<int, DescriptionItem> GetDescriptors(IEnumerable<DescriptionItem> items)
        {
            return items.GetNodes("DESCRIPTORS").GetItemWithChildren().GetNodes("DESCRIPTOR")
                .ToDictionary(descriptor => int.Parse(descriptor.GetPropertyValue("M0x0D"), CultureInfo.InvariantCulture));
        }

        private static IEnumerable<(string Kind, string Node)> GetContainerLinks(DescriptionItem links, string end, string alias)
        {
            return links.Children.GetNodes("LINK")
                .Select(link => (Kind: link.GetPropertyValue("KIND"), End: SplitLinkEnd(link.GetPropertyValue(end))))
                .Where(link => string.Equals(link.End.Alias, alias, StringComparison.OrdinalIgnoreCase))
                .Select(link => (link.Kind, link.End.Node));
        }

        private static (string Alias, string Node) SplitLinkEnd(string linkEnd)
        {
            var colon = linkEnd.IndexOf(':');
            return (linkEnd.Substring(0, colon).Trim(), linkEnd.Substring(colon + 1).Trim());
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
