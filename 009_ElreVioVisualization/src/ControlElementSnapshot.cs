/*
 * Carries a control element's saved form: the name of its type, its base element snapshot and its
 * property snapshots in order. ControlElement.CreateSnapshot builds it, and ControlElement's
 * snapshot constructor reads it back.
 */
using ElreVio.Visualization.Elements.ElementProperties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization
{
    public sealed class ControlElementSnapshot
    {
        public ElementSnapshot ElementSnapshot
        {
            get;
        }

        public string TypeName
        {
            get;
        }

        public BaseElementPropertySnapshot[] Properties
        {
            get;
        }

        public ControlElementSnapshot(string typeName, ElementSnapshot elementSnapshot, IEnumerable<BaseElementPropertySnapshot> properties)
        {
            if (string.IsNullOrWhiteSpace(typeName))
                throw new ArgumentNullException(nameof(typeName));

            ElementSnapshot = elementSnapshot;
            TypeName = typeName;
            // Copied into an array, so later changes to the source sequence do not change the
            // snapshot.
            Properties = properties.ToArray();
        }
    }
}
