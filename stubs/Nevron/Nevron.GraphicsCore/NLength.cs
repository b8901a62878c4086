// Stand-in for Nevron's length: a value in pixels here.
using System;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public struct NLength
    {
        public NLength(float value)
        {
            Value = value;
        }

        public float Value { get; }
    }
}
