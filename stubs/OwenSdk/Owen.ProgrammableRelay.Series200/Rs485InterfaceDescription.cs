// Stand-in for the IDE SDK's description of one RS-485 interface of a device: the model factory to use
// (a type name; empty for the old model) and whether interfaces may be added and removed.
using System;

namespace Owen.ProgrammableRelay.Series200
{
    [Serializable]
    public class Rs485InterfaceDescription
    {
        public string ModelFactory { get; set; }

        public bool CanAdd { get; set; }

        public bool CanRemove { get; set; }
    }
}
