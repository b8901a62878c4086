// Stand-in for the IDE SDK's check that a variable's type may be bound where a type is expected.
namespace Owen.ProgrammableRelay
{
    public static class VariableTypeCast
    {
        public static bool Check(VariableType variableType, VariableType expected) => variableType == expected;
    }
}
