// Stand-in for the vendor library Owen.DeviceContainersVer2: reads and writes descriptor data as UTF-8
// text, one entry a line: "<TAG opening attributes>" opens an item, "</TAG>" closes it, "NAME=VALUE"
// is a property of the open item; blank lines and lines starting with ';' are skipped.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Owen.DeviceContainersVer2.Services
{
    public static class DescriptionItemSerializer
    {
        public static IEnumerable<DescriptionItem> Deserialze(Stream stream)
        {
            var items = new List<DescriptionItem>();
            var open = new Stack<DescriptionItem>();
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.StartsWith(";"))
                    {
                        continue;
                    }
                    if (line.StartsWith("</"))
                    {
                        open.Pop();
                    }
                    else if (line.StartsWith("<") && line.EndsWith(">"))
                    {
                        var parts = line.Substring(1, line.Length - 2).Split(new[] { ' ' }, 2);
                        var item = new DescriptionItem(parts[0], null, null) { OpeningAttributes = parts.Length > 1 ? parts[1].Trim() : null };
                        (open.Count > 0 ? open.Peek().Children : items).Add(item);
                        open.Push(item);
                    }
                    else if (line.Contains("=") && open.Count > 0)
                    {
                        var parts = line.Split(new[] { '=' }, 2);
                        open.Peek().SetPropertyValue(parts[0].Trim(), parts[1].Trim());
                    }
                    else if (line.Length > 0)
                    {
                        throw new InvalidDataException(line);
                    }
                }
            }
            if (open.Count > 0)
                throw new InvalidDataException("</" + open.Peek().Tag + ">");
            return items;
        }

        public static IEnumerable<byte> Serialize(IEnumerable<DescriptionItem> items)
        {
            var text = new StringBuilder();
            foreach (var item in items)
                Write(text, item, "");
            return Encoding.UTF8.GetBytes(text.ToString());
        }

        private static void Write(StringBuilder text, DescriptionItem item, string indent)
        {
            text.AppendLine(indent + "<" + item.Tag + (item.OpeningAttributes == null ? "" : " " + item.OpeningAttributes) + ">");
            foreach (var property in item.Properties)
                text.AppendLine(indent + "  " + property.Key + "=" + property.Value);
            foreach (var child in item.Children)
                Write(text, child, indent + "  ");
            text.AppendLine(indent + "</" + item.Tag + ">");
        }
    }
}
