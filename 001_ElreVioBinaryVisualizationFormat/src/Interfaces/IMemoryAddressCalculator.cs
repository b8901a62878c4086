/*
 * Gives a variable's 16-bit memory offset, written as the formatted variable's Offset attribute.
 */
using ElreVio.GraphicInterfaces;
using System;

namespace ElreVio.BinaryVisualizationFormat.Interfaces
{
    public interface IMemoryAddressCalculator
    {
        UInt16 GetVariableOffset(IVariable variable);
    }
}
