/*
 * Contract for parsing document text into a syntax tree, optionally with a prior environment, and
 * for rebuilding an existing tree.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage
{
    public interface IParser
    {
        AbstractSyntaxTree BuildTree(string document, ProgramEnvironment oldEnvironment = null);

        AbstractSyntaxTree RebuildTree(object changes, AbstractSyntaxTree oldTree);
    }
}
