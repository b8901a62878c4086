// Stand-in for the IDE SDK's storage of a variable in the compiled program.
namespace Owen.ProgrammableRelay
{
    public interface IVariableStorage
    {
    }
}
