// Stand-in for Nevron's plug of a connector: the port it is connected to.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NPlug
    {
        public NPort InwardPort { get; private set; }

        public void Connect(INDiagramElement port)
        {
            InwardPort = (NPort)port;
        }
    }
}
