// Stand-in for the IDE SDK's kinds of use of a referenced variable.
namespace Owen.ProgrammableRelay
{
    public enum ReferenceAction
    {
        ReadingVariable,
        ChangingVariable,
        ReadWrite,
        ReadOnly,
        Read,
        Modified,
        Change
    }
}
