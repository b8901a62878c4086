// Stand-in for the vendor library's description of a device: its name, whether its inputs filter, its inputs and outputs.
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public class DeviceDescription
    {
        public string Name { get; set; }

        public bool CanFilterInput { get; set; }

        public List<InOutDescription> InputDescriptions { get; } = new List<InOutDescription>();

        public List<InOutDescription> OutputDescriptions { get; } = new List<InOutDescription>();

        /// <summary>An extension module's hardware identifier.</summary>
        public string Dev { get; set; }

        public int CodePage { get; set; }
    }
}
