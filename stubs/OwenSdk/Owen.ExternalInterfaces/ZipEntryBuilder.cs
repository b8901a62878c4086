// Stand-in for the IDE SDK's builder of the named entries of a zip archive.
using System.Collections.Generic;
using System.IO;

namespace Owen.ExternalInterfaces
{
    public sealed class ZipEntryBuilder
    {
        private readonly List<KeyValuePair<string, Stream>> _entries = new List<KeyValuePair<string, Stream>>();

        public ZipEntryBuilder AddEntry(string name, Stream content)
        {
            _entries.Add(new KeyValuePair<string, Stream>(name, content));
            return this;
        }

        public IEnumerable<KeyValuePair<string, Stream>> GetResult() => _entries;
    }
}
