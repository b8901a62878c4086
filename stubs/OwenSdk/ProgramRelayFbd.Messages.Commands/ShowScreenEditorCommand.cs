// Stand-in for the host's program messages: open a screen editor's view in the host.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Commands
{
    public sealed class ShowScreenEditorCommand : Command
    {
        public ShowScreenEditorCommand(object editor, Guid documentUniqueId, Guid treeNodeUniqueId, float scaleValue)
        {
            Editor = editor;
            DocumentUniqueId = documentUniqueId;
            TreeNodeUniqueId = treeNodeUniqueId;
            ScaleValue = scaleValue;
        }

        public object Editor { get; }

        public Guid DocumentUniqueId { get; }

        public Guid TreeNodeUniqueId { get; }

        public float ScaleValue { get; }
    }
}
