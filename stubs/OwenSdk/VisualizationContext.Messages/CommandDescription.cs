// Stand-in for the host's visualization-context messages: a command of the tree or the toolbar.
using System;
using System.Drawing;

namespace VisualizationContext.Messages
{
    public sealed class CommandDescription
    {
        public CommandDescription(string title, string description, Image image, Guid id)
        {
            Text = title;
            Description = description;
            Image = image;
            CommandUniqueid = id;
        }

        public string Text { get; }

        public string Description { get; }

        public Image Image { get; }

        public Guid CommandUniqueid { get; }
    }
}
