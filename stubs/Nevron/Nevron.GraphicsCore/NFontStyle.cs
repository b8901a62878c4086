// Stand-in for Nevron's font style: its face and size.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NFontStyle : ICloneable
    {
        public string Name { get; set; } = "Courier New";

        public NLength EmSize { get; set; } = new NLength(9);

        public object Clone() => MemberwiseClone();

        public Font CreateFont() => new Font(Name, Math.Max(1, EmSize.Value), GraphicsUnit.Pixel);
    }
}
