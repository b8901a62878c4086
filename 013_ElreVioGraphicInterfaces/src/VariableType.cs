using System;

namespace ElreVio.GraphicInterfaces
{
    /// <summary>
    /// Flags: the values combine so that a set of allowed types can be expressed.
    /// </summary>
    [Flags]
    public enum VariableType
    {
        None = 0,
        Boolean = 1 << 0,
        Integer = 1 << 1,
        Float = 1 << 2,
        Pointer = 1 << 3,
        Short = 1 << 4,
        Byte = 1 << 5,
        /// <summary>
        /// Mask of Integer, Float and Short: 2 + 4 + 16 = 22.
        /// </summary>
        Numerical = Integer + Float + Short
    }
}
