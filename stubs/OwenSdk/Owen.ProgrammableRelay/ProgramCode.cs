// Stand-in for the IDE SDK's compiled user program that a variable is resolved in.
namespace Owen.ProgrammableRelay
{
    public class ProgramCode
    {
    }
}
