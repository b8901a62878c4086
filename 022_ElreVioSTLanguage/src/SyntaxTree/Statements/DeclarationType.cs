/*
 * The two kinds a declaration can have: a local variable or an input.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public enum DeclarationType
    {
        Local,
        Input
    }
}
