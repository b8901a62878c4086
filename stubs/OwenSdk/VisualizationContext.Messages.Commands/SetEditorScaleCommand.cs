// Stand-in for the host's visualization-context messages: zoom a screen editor.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class SetEditorScaleCommand : Command
    {
        public SetEditorScaleCommand(float scaleValue, Guid documentUniqueId)
        {
            ScaleValue = scaleValue;
            DocumentUniqueId = documentUniqueId;
        }

        public float ScaleValue { get; }

        public Guid DocumentUniqueId { get; }
    }
}
