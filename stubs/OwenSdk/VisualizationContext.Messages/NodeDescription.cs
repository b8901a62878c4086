// Stand-in for the host's visualization-context messages: a tree node with its children, context menu commands and the object shown in the property grid.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VisualizationContext.Messages
{
    public sealed class NodeDescription
    {
        public NodeDescription(Guid id, string title, Image image, string description, Guid parentId, IEnumerable<NodeDescription> children, IEnumerable<CommandDescription> commands, Guid defaultCommandId, object inner)
        {
            UniqueId = id;
            Text = title;
            Image = image;
            Description = description;
            ParentUniqueId = parentId;
            Children = children;
            ContextMenuCommands = commands;
            DefaultContextMenuCommandId = defaultCommandId;
            PropertiesViewModel = inner;
        }

        public Guid UniqueId { get; }

        public string Text { get; }

        public Image Image { get; }

        public string Description { get; }

        public Guid ParentUniqueId { get; }

        public IEnumerable<NodeDescription> Children { get; }

        public IEnumerable<CommandDescription> ContextMenuCommands { get; }

        public Guid DefaultContextMenuCommandId { get; }

        public object PropertiesViewModel { get; }
    }
}
