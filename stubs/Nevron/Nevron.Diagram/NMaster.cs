// Stand-in for Nevron's library master: a named prototype shape; each shape taken from it is a copy.
using System;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NMaster
    {
        private readonly NDiagramElement _prototype;

        public NMaster(NDiagramElement prototype, NGraphicsUnit unit, string name, string description)
        {
            _prototype = prototype;
            Name = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }

        public INNode GetChildAt(int index) => (INNode)_prototype.Clone();
    }
}
