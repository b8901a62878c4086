/*
 * A variable that also carries an expression for its default value.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public interface IInternalVariable : IVariable
    {
        IExpression DefaultValue { get; }
    }
}
