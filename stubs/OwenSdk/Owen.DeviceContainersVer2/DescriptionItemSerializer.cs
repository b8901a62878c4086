// Stand-in for the vendor library Owen.DeviceContainersVer2: reads and writes description items in a
// plain text form, one line each: "[TAG opening attributes]" opens an item, "[/TAG]" closes it,
// "NAME=VALUE" is a property of the open item; blank lines and lines starting with ';' are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Owen.DeviceContainersVer2
{
    public static class DescriptionItemSerializer
    {
        public static IEnumerable<DescriptionItem> Deserialze(Stream stream)
        {
            var items = new List<DescriptionItem>();
            var open = new Stack<DescriptionItem>();
            var reader = new StreamReader(stream, Encoding.UTF8);
            var lineNumber = 0;
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                lineNumber++;
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[/") && line.EndsWith("]"))
                {
                    var tag = line.Substring(2, line.Length - 3).Trim();
                    if (open.Count == 0 || !string.Equals(open.Peek().Tag, tag, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new FormatException($"Line {lineNumber}: [/{tag}] closes no open [{tag}].");
                    }
                    open.Pop();
                }
                else if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    var header = line.Substring(1, line.Length - 2).Trim();
                    var space = header.IndexOf(' ');
                    var item = new DescriptionItem(space < 0 ? header : header.Substring(0, space), null, null)
                    {
                        OpeningAttributes = space < 0 ? null : header.Substring(space + 1).Trim()
                    };
                    (open.Count == 0 ? items : open.Peek().Children).Add(item);
                    open.Push(item);
                }
                else
                {
                    var equals = line.IndexOf('=');
                    if (equals <= 0 || open.Count == 0)
                    {
                        throw new FormatException($"Line {lineNumber}: \"{line}\" is neither an item nor a property of one.");
                    }
                    open.Peek().SetPropertyValue(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
                }
            }
            if (open.Count > 0)
            {
                throw new FormatException($"[{open.Peek().Tag}] is not closed.");
            }
            return items;
        }

        public static IEnumerable<byte> Serialize(IEnumerable<DescriptionItem> items)
        {
            var text = new StringBuilder();
            foreach (var item in items)
            {
                Write(item, string.Empty, text);
            }
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static void Write(DescriptionItem item, string indent, StringBuilder text)
        {
            text.Append(indent).Append('[').Append(item).AppendLine("]");
            foreach (var property in item.Properties)
            {
                text.Append(indent).Append("  ").Append(property.Key).Append('=').AppendLine(property.Value);
            }
            foreach (var child in item.Children)
            {
                Write(child, indent + "  ", text);
            }
            text.Append(indent).Append("[/").Append(item.Tag).AppendLine("]");
        }
    }
}
