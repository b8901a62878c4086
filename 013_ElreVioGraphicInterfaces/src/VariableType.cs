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
        Numerical = Integer + Float + Short,
        String = 1 << 6,
        Date = 1 << 7,
        Action = 1 << 8,
        Global = 1 << 9,
        /// <summary>
        /// The editor's variable types (005): Bool, Dint, Real, String, Date. The packer (001) names the
        /// same types by memory slot, device type code, property type and exp file type.
        /// </summary>
        Bool = Boolean, Dint = Integer, Real = Float,
        StdInt = Boolean, StdArray = Byte, StdFloat = Integer, Raw = None,
        BOOL = Boolean, USINT = Byte, INT = Integer, STRING = String, EMPTY = None,
        UInt16 = Short, UInt32 = Integer, String16 = String,
        Binary = Boolean, Unsigned8 = Byte, Unsigned32 = Integer,
    }
}
