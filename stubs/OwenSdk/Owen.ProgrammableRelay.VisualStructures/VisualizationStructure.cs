// Stand-in for the IDE SDK's compiled visualization of a symbol display: its screens, for the display.
using System.Collections.Generic;
using System.Linq;
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class VisualizationStructure : IVisualObject
    {
        public VisualizationStructure(IEnumerable<VisualBaseProperty> screens, BaseDisplayDescriptor display)
        {
            Screens = screens.OfType<ScreenVisualObject>().ToList();
            Display = display;
        }

        public IList<ScreenVisualObject> Screens { get; }

        public BaseDisplayDescriptor Display { get; }

        public override string ToString() => string.Join("\n", Screens);
    }
}
