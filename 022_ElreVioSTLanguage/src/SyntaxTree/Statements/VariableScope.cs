/*
 * The three scope values a variable can carry, None included.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public enum VariableScope
    {
        None,
        Local,
        Public
    }
}
