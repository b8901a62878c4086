// Stand-in for the IDE SDK's kinds of a reference to a variable: what the referring side does with it.
namespace Owen.ProgrammableRelay
{
    public enum ReferenceAction
    {
        Change,
        ReadingVariable,
        ChangingVariable
    }
}
