// Stand-in for the IDE SDK's target processors of the code generator (little endian both): Arm aligns
// each value to its size, Avr packs them without gaps.
namespace Owen.ProgrammableRelay.Helper
{
    public enum Architecture
    {
        Arm,
        Avr
    }
}
