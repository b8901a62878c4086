// Stand-in for the IDE SDK's descriptive data of a library component (name, description, author, dates,
// image) and the view that shows it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    [Serializable]
    public abstract class ComponentMetaDataBase
    {
        protected ComponentMetaDataBase(string name, string description, DateTime creationDateTime, DateTime modificationDateTime)
        {
            Name = name;
            Description = description;
            CreationDateTime = creationDateTime;
            ModificationDateTime = modificationDateTime;
            ModificationId = Guid.NewGuid();
            Author = Environment.UserName;
            Tags = new string[0];
        }

        protected ComponentMetaDataBase(ComponentMetaDataSnapshot snapshot)
        {
            Name = snapshot.Name;
            UniqueId = snapshot.UniqueId;
            ModificationId = snapshot.ModificationId;
            GroupName = snapshot.GroupName;
            Author = snapshot.Author;
            Description = snapshot.Description;
            Tags = snapshot.Tags;
            ModificationDateTime = snapshot.ModificationDateTime;
            CreationDateTime = snapshot.CreationDateTime;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid UniqueId { get; set; }

        public Guid ModificationId { get; private set; }

        public string GroupName { get; set; }

        public string Author { get; set; }

        public string[] Tags { get; set; }

        public DateTime CreationDateTime { get; set; }

        public DateTime ModificationDateTime { get; set; }

        public Image Image { get; set; }

        public abstract ComponentTypesEnum Type { get; }

        public void ChangeImage(Image image)
        {
            Image = image;
            ModificationId = Guid.NewGuid();
        }

        public ComponentMetaDataSnapshot CreateMetaDataSnapshot()
        {
            return new ComponentMetaDataSnapshot(Name, UniqueId, ModificationId, GroupName, Author, Description, Tags, ModificationDateTime, CreationDateTime);
        }

        public abstract Control CreateMetaDataView();
    }
}
