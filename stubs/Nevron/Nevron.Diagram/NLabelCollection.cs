// Stand-in for Nevron's labels of a shape: the default one is named by its unique id (else the first).
using System;
using System.Linq;

namespace Nevron.Diagram
{
    [Serializable]
    public class NLabelCollection : NDiagramElementCollection
    {
        public Guid DefaultLabelUniqueId { get; set; }

        public NLabel DefaultLabel => this.OfType<NLabel>().FirstOrDefault(label => label.UniqueId == DefaultLabelUniqueId) ?? this.OfType<NLabel>().FirstOrDefault();
    }
}
