/*
 * Wraps one parsed source file with its syntax tree, symbols, environment and an error list that
 * starts from the tree's errors and can grow through AddError and AddErrors. The constructor
 * derives a signature (name, inputs, output) from the first root node. Only a function statement
 * gives a real signature, which is looked up by name in the environment; anything else yields
 * "undefined" with no inputs and an undefined type. That signature drives the validity check,
 * equivalence comparison and snippet filtering. Code actions are built for the symbol found at an
 * editor position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel.CodeActions;
using ElreVio.STLanguage.SourceModel.Snippets;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Analyzers;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SourceModel
{
    public class CompilationUnit : ICompilationUnit
    {
        private readonly List<ProgramError> _errors;

        public CompilationUnit(string sourceFile, string sourceCode, AbstractSyntaxTree ast, IEnumerable<ISymbol> symbols)
        {
            SourceFile = sourceFile;
            SourceCode = sourceCode;
            AST = ast;
            // Falls back to ProgramEnvironment.Global when the tree carries no environment, so
            // signature lookups and snippets always have one to query.
            Environment = ast.Environment ?? ProgramEnvironment.Global;
            Symbols = symbols;
            // ToList copies the tree's errors into a new list, so later AddError calls grow this
            // unit's list and not the tree's collection.
            _errors = ast.Errors.ToList();
            (string name, IEnumerable<UnitInput> inputs, StType output) =
                InitializeUnitSignature(ast.RootNodes.Select(n => n.InnerNode).FirstOrDefault(), Environment);
            Name = name;
            Inputs = inputs;
            Output = output;
        }

        public AbstractSyntaxTree AST { get; }

        public ProgramEnvironment Environment { get; }

        public IEnumerable<ISymbol> Symbols { get; }

        public string Name { get; }

        public IEnumerable<UnitInput> Inputs { get; }

        public StType Output { get; }

        public IEnumerable<ProgramError> Errors => _errors;

        public string SourceFile { get; }

        public string SourceCode { get; }

        internal void AddErrors(IEnumerable<ProgramError> errors) => _errors.AddRange(errors);

        internal void AddError(ProgramError error) => _errors.Add(error);

        /// <summary>
        /// Names and outputs are compared by tuple equality, so the name match is case-sensitive
        /// ordinal. Inputs must be equal pairwise and in the same order.
        /// </summary>
        internal bool AreSignaturesEquivalent(CompilationUnit other) =>
            (Name, Output) == (other.Name, other.Output) && Inputs.SequenceEqual(other.Inputs);

        /// <summary>
        /// A signature of "undefined" fails here because its Output is Undefined. A valid name and
        /// output with no inputs passes, since All over an empty sequence is true.
        /// </summary>
        public bool IsSignatureValid
        {
            get
            {
                if (AnalizerHelper.IsIdentifierValid(Name) && Output != StType.Undefined &&
                    Output is not ArrayType)
                {
                    return Inputs.All(i => i.Type != StType.Undefined && i.Type is not ArrayType &&
                                           AnalizerHelper.IsIdentifierValid(i.Name));
                }

                return false;
            }
        }

        /// <summary>
        /// Rebuilt on every access, in this order: variables in scope, predefined code-block
        /// snippets, then functions in scope. The unit's own function is excluded, compared
        /// case-insensitively, so it is never offered inside its own body.
        /// </summary>
        public IEnumerable<ISnippet> Snippets =>
            Environment.VariablesInScope.Select(ToVariableSnippet)
                .Concat(CodeBlockSnippet.PredefinedSnippets).Concat(
                    Environment.FunctionsInScope.Where(f =>
                        !string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase)).Select(ToFunctionSnippet))
                .ToArray();

        private ISnippet ToVariableSnippet(IVariable v) => new VariableSnippet(v);
        private ISnippet ToFunctionSnippet(IFunction f) => new FunctionSnippet(f);

        private (string name, IEnumerable<UnitInput> inputs, StType output) InitializeUnitSignature(
            ISyntaxNode rootNode, ProgramEnvironment env)
        {
            // An empty tree gives a null root node, which is not a FunctionStatement and so falls
            // to the undefined signature.
            return rootNode is FunctionStatement fs ? CreateSignature(fs) : ("undefined", Enumerable.Empty<UnitInput>(), StType.Undefined);

            (string, IEnumerable<UnitInput>, StType) CreateSignature(FunctionStatement fs)
            {
                // Inputs and return type come from the environment's function entry, not from the
                // statement. If the name is not found, the statement's name is still used, but
                // with no inputs and an Undefined type.
                IFunction? f = env.GetFunction(fs.Name);
                IEnumerable<UnitInput> inputs = (f?.Arguments.Select(i => new UnitInput(i.Type, i.Name))) ?? Enumerable.Empty<UnitInput>();
                StType returnType = f?.Type ?? StType.Undefined;
                return (fs.Name, inputs, returnType);
            }
        }

        public IEnumerable<ICodeAction> GetActions(int offset, int selectionLength, IEnumerable<ISymbol> moduleSymbols)
        {
            // When several symbols cover the selection, the last one in Symbols order wins. No
            // match gives no actions.
            ISymbol? symbol = Symbols.ToArray().Where(s => s.IsAtPosition(offset, selectionLength)).LastOrDefault();
            return symbol == null
                ? Enumerable.Empty<ICodeAction>()
                : CodeActionFromSymbolFactory.Create(symbol, moduleSymbols, SourceFile);
        }
    }
}
