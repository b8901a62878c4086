// Stand-in for the IDE SDK's visualization data of the device package: the events of the device's buttons and
// the catalogue of screen elements (XML of the element factories).
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public class VisualizationSourceData
    {
        public List<ButtonEvent> ButtonEvents { get; } = new List<ButtonEvent>();

        public string ElementsDescription { get; set; }
    }
}
