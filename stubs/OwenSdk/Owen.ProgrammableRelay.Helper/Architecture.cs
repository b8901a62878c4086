// Stand-in for the IDE SDK's target processors of the code generator: Arm (little endian, each value
// aligned to its size).
namespace Owen.ProgrammableRelay.Helper
{
    public enum Architecture
    {
        Arm
    }
}
