// Stand-in for Nevron's shadow style.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NShadowStyle : ICloneable
    {
        /// <summary>
        /// The scale and fade length are ignored in this stub, unlike Nevron, which keeps them on
        /// the style.
        /// </summary>
        public NShadowStyle(ShadowType type, Color color, NPointL offset, float scale, NLength fadeLength)
        {
            Type = type;
            Color = color;
            Offset = offset;
        }

        public ShadowType Type { get; set; }

        public Color Color { get; set; }

        public NPointL Offset { get; set; }

        public object Clone() => MemberwiseClone();
    }
}
