// Stand-in for Nevron's texture mapping of an image fill.
using System;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NTextureMappingStyle
    {
        public MapLayout MapLayout { get; set; }
    }
}
