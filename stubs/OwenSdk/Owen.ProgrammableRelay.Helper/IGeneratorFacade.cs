// Stand-in for the IDE SDK's code generator of the user programs; stubs/Host implements it.
namespace Owen.ProgrammableRelay.Helper
{
    public interface IGeneratorFacade
    {
        Architecture Architecture { get; }
    }
}
