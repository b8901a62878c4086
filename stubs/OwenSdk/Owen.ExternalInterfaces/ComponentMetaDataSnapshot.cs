// Stand-in for the IDE SDK's stored form of a library component's descriptive data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.ExternalInterfaces
{
    public sealed class ComponentMetaDataSnapshot
    {
        public ComponentMetaDataSnapshot(string name, Guid uniqueId, Guid modificationId, string groupName, string author, string description,
            IEnumerable<string> tags, DateTime modificationDateTime, DateTime creationDateTime)
        {
            Name = name;
            UniqueId = uniqueId;
            ModificationId = modificationId;
            GroupName = groupName;
            Author = author;
            Description = description;
            Tags = (tags ?? Enumerable.Empty<string>()).ToArray();
            ModificationDateTime = modificationDateTime;
            CreationDateTime = creationDateTime;
        }

        public string Name { get; }

        public Guid UniqueId { get; }

        public Guid ModificationId { get; }

        public string GroupName { get; }

        public string Author { get; }

        public string Description { get; }

        public string[] Tags { get; }

        public DateTime ModificationDateTime { get; }

        public DateTime CreationDateTime { get; }
    }
}
