/*
 * A named variable with a type and a VariableScope value.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public interface IVariable
    {
        string Name { get; }

        StType Type { get; }

        VariableScope Scope { get; }
    }
}
