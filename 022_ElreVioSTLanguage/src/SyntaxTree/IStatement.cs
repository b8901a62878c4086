/*
 * A statement node with a separate code element that marks where general errors are reported.
 */
namespace ElreVio.STLanguage.SyntaxTree
{
    public interface IStatement : ISyntaxNode, ICodeElement
    {
        ICodeElement GeneralErrorPosition { get; }
    }
}
