/*
 * Lays variables out one after another in device memory and returns each one's offset. State
 * carries over between calls, so variables must be passed in layout order. Ints take one unit.
 * Arrays take two units at an even address. Floats and strings take four units at a multiple of
 * four, with padding inserted when the start is misaligned.
 */
using ElreVio.BinaryVisualizationFormat.Interfaces;
using ElreVio.GraphicInterfaces;
using OwenFormatTreePacker;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// Calculates memory offsets for variables in PR devices with alignment considerations
    /// </summary>
    public class PrMemoryAddressCalculator : IMemoryAddressCalculator
    {
        private ushort _currAddress;
        private ushort _nextAddress;

        public PrMemoryAddressCalculator(ushort startAddress = 0)
        {
            _currAddress = startAddress;
            _nextAddress = startAddress;
        }

        public ushort GetVariableOffset(IVariable variable)
        {
            // The end of the previous variable becomes this variable's tentative start. Only
            // _nextAddress carries state between calls.
            _currAddress = _nextAddress;

            switch (variable.Type)
            {
                case VariableType.StdInt:
                    _nextAddress += 1;
                    break;

                case VariableType.StdArray:
                    if (_currAddress % 2 == 0)
                    {
                        _nextAddress += 2;
                    }
                    else
                    {
                        // An odd start skips one unit of padding. For example, start 1 gives
                        // offset 2, and the next variable starts at 4.
                        _currAddress++;
                        _nextAddress += 3;
                    }
                    break;

                case VariableType.StdFloat:
                case VariableType.String:
                    var mod = (ushort)(_currAddress % 4);

                    if (mod == 0)
                    {
                        _nextAddress += 4;
                    }
                    else
                    {
                        // Example: start 1 gives mod 1 and shift 3, so the offset is 4 and the
                        // next start is 1 + 3 + 4 = 8.
                        var shift = (ushort)(4 - mod);
                        _currAddress += shift;
                        _nextAddress = (ushort)(_nextAddress + shift + 4);
                    }
                    break;

                // Raw takes no space. It returns the current start, and the next variable receives
                // that same offset.
                case VariableType.Raw:
                    break;
            }

            return _currAddress;
        }
    }
}
