/*
 * Packs a variable's size, type and array size into one 32-bit word whose layout comes from the
 * BitfieldLength widths, which sum to 32.
 */
using System;
using System.Reflection;

namespace ElreVio.STLanguage.Backend.Operations;

public readonly struct VariableAttribute
{

    [BitfieldLength(7)]
    public readonly int VariableSize;

    [BitfieldLength(1)]
    public readonly int MustBeZero;

    [BitfieldLength(3)]
    public readonly int Type;

    [BitfieldLength(5)]
    public readonly int Reserv;

    [BitfieldLength(15)]
    public readonly int ArraySize;

    [BitfieldLength(1)]
    public readonly int MustBeZero2;

    public uint Value
    {
        get
        {
            // Each field is shifted left by the total width of the fields before it, in the order
            // GetFields returns them. Values are not masked, so each must fit its width. In
            // declaration order, VariableAttribute(4, 0, 10) gives 4 | 10 << 16 = 0x000A0004.
            int j = 0, res = 0;
            foreach (var field in typeof(VariableAttribute).GetFields())
                foreach (var attribute in (BitfieldLengthAttribute[])field.GetCustomAttributes(typeof(BitfieldLengthAttribute), false))
                {
                    res |= Convert.ToInt32(field.GetValue(this)) << j;
                    j += Convert.ToInt32(attribute.Length);
                }
            return Convert.ToUInt32(res);
        }
    }

    public static uint GetArraySize(uint rawValue)
    {
        // Reads bit 16 and up, so 0x000A0004 gives 10.
        return (rawValue >> 16) & 0xFFFF;
    }

    public VariableAttribute(int variableSize, int type, int arraySize)
    {
        VariableSize = variableSize;
        Type = type;
        ArraySize = arraySize;
        MustBeZero = MustBeZero2 = Reserv = 0;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class BitfieldLengthAttribute : Attribute
    {
        readonly uint _length;

        public BitfieldLengthAttribute(uint length)
        {
            _length = length;
        }

        public uint Length => _length;
    }
}
