// Stand-in for the IDE SDK's types of a program variable.
namespace Owen.ProgrammableRelay
{
    public enum VariableType
    {
        Discrete,
        Integer,
        Float
    }
}
