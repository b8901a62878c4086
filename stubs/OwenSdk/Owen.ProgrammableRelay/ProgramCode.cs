// Stand-in for the IDE SDK's compiled program.
namespace Owen.ProgrammableRelay
{
    public class ProgramCode
    {
    }
}
