/*
 * Contract for a module that keeps a set of compilation units keyed by source file name. Units are
 * added, replaced, fetched and removed by that name, either singly or in bulk through
 * UpdateSources. The module also answers editor queries: snippets, code actions at an offset and
 * selection length, dependent units, and usages of a unit. It compiles the whole program,
 * simulates one unit against a byte stack, exposes the module-wide errors, and raises UnitUpdated
 * when a unit changes.
 */
using System;
using System.Collections.Generic;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SourceModel.CodeActions;
using ElreVio.STLanguage.SourceModel.Snippets;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage
{
    public interface ICompilationModule
    {

        ICompilationUnit AddNewSource(string sourceFile, string source);

        ICompilationUnit UpdateUnit(string sourceFile, string source);

        ICompilationUnit GetUnit(string sourceFile);

        IEnumerable<ICompilationUnit> GetDependentUnits(string sourceFile);

        void RemoveUnit(string sourceFile);

        IEnumerable<ICompilationUnit> CurrentUnits { get; }

        IEnumerable<ISnippet> GetSnippetsForUnit(string sourceFile);

        IEnumerable<ICodeAction> GetActionsForUnit(string sourceFile, int offset, int selectionLength);

        CompilationResult CompileProgram();

        IEnumerable<byte> SimulateUnit(string sourceFile, IEnumerable<byte> stack);

        IEnumerable<ICompilationUnit> UpdateSources(IEnumerable<SourceDocument> files);

        IEnumerable<ISymbol> SelectUnitUsages(string unitName);

        IEnumerable<ProgramError> Errors { get; }

        event EventHandler<UnitUpdateEventArgs> UnitUpdated;
    }
}
