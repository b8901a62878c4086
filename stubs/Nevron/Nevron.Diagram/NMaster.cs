// Stand-in for Nevron's library master: a named prototype shape (each shape taken from it is a copy), with its
// images, prompt and the object its owner keeps with it.
using System;
using System.Drawing;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NMaster
    {
        private readonly NDiagramElement _prototype;

        public NMaster()
        {
        }

        public NMaster(NDiagramElement prototype, NGraphicsUnit unit, string name, string description)
        {
            _prototype = prototype;
            Name = name;
            Prompt = description;
        }

        public string Name { get; set; }

        public string Prompt { get; set; }

        public Image IconImage { get; set; }

        public Image ThumbnailImage { get; set; }

        public object Tag { get; set; }

        public INNode GetChildAt(int index) => (INNode)_prototype?.Clone();
    }
}
