// Stand-in for the host's visualization-context messages: the visualization changed (and with it, or not, the user program).
using CommandProcessor;

namespace VisualizationContext.Messages.Events
{
    public sealed class VisualizationModifiedEvent : Event
    {
        public VisualizationModifiedEvent(bool userProgramHasBeenChanged)
        {
            UserProgramHasBeenChanged = userProgramHasBeenChanged;
        }

        public bool UserProgramHasBeenChanged { get; }
    }
}
