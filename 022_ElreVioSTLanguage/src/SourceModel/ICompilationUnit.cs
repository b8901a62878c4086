/*
 * A read-only view of one source file as compiled. It exposes the file's name, text and path, and
 * the symbols, inputs and output type taken from it. It also carries its errors, syntax tree,
 * environment and snippets, and a flag for whether its signature is valid. Code actions take the
 * module-wide symbols as an argument, along with the offset and selection length.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel.CodeActions;
using ElreVio.STLanguage.SourceModel.Snippets;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SourceModel
{
    public interface ICompilationUnit
    {
        string Name { get; }

        string SourceCode { get; }

        string SourceFile { get; }

        IEnumerable<ISymbol> Symbols { get; }

        IEnumerable<UnitInput> Inputs { get; }

        StType Output { get; }

        IEnumerable<ProgramError> Errors { get; }

        AbstractSyntaxTree AST { get; }

        IEnumerable<ISnippet> Snippets { get; }

        IEnumerable<ICodeAction> GetActions(int offset, int selectionLength, IEnumerable<ISymbol> moduleSymbols);

        ProgramEnvironment Environment { get; }

        bool IsSignatureValid { get; }
    }
}
