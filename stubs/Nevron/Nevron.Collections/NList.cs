// Stand-in for Nevron's list (of diagram elements here).
using System;
using System.Collections.Generic;
using Nevron.Diagram;

namespace Nevron.Collections
{
    [Serializable]
    public class NList : List<NDiagramElement>
    {
    }
}
