/*
 * Turns the text of one source file into an AbstractSyntaxTree: the Lexer tokenizes it, comment
 * tokens are dropped, the Parser builds the parse tree, and a StaticAnalyzer runs the reflected
 * analyzers against the module environment. BuildTree parses and analyzes in one step, while Parse
 * only parses and feeds the tree into the environment, so Analize can run later. RebuildTree and
 * Analize re-analyze an existing tree and replace its errors. In BuildTree, RebuildTree and Parse,
 * any exception is returned as a single error on an empty tree instead of being thrown.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Analyzers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage
{
    /// <summary>
    /// Parses plc code from source file and converts it into tree of terminals and/or nontermial syntax nodes
    /// </summary>
    internal class FrontendParser : IParser
    {
        /// <summary>
        /// initializes parser to parse files in specyfied module enviorment
        /// </summary>
        public FrontendParser(ProgramEnvironment moduleEnviorment, string sourceFile)
        {
            _moduleEnviorment = moduleEnviorment;
            _sourceFile = sourceFile;
        }


        /// <returns>
        /// final faze of building tree. Parses document into syntax tree and performs static analysis over that tree
        /// </returns>
        public AbstractSyntaxTree BuildTree(string document, ProgramEnvironment oldEnvironment = null)
        {
            try
            {
                // Comment tokens are removed here, so the parser never sees them.
                Parser parser = new(new Lexer(document).Lex().Where(t => t.Type != TokenType.Comment).ToArray(), _sourceFile, document);

                // The given environment, null by default, is attached to the tree before analysis
                // runs.
                AbstractSyntaxTree syntaxTree = new(parser.Parse())
                {
                    Environment = oldEnvironment
                };

                StaticAnalyzer staticAnalyzer = new(syntaxTree, _analizers, _moduleEnviorment);

                var analysisErrors = staticAnalyzer.AnalizeTree().ToArray();

                // Distinct drops repeated errors before they are added to the tree.
                syntaxTree.AddErrors(analysisErrors.Distinct());

                return syntaxTree;
            }
            catch (Exception e)
            {
                // Any failure, whether in lexing, parsing or analysis, yields one error carrying
                // the exception message on a tree with no nodes.
                ProgramError[] errors = [new(0, -1, 0, 0, e.Message, _sourceFile)];

                return new AbstractSyntaxTree(new ParseSyntaxTree([], errors, _sourceFile, document));
            }
        }

        /// <summary>
        /// changes is never read: the old tree is analyzed again in place and its errors are
        /// replaced through UpdateErrors, not appended.
        /// </summary>
        public AbstractSyntaxTree RebuildTree(object changes, AbstractSyntaxTree oldTree)
        {
            try
            {
                AbstractSyntaxTree tree = oldTree;
                StaticAnalyzer staticAnalyzer = new(tree, _analizers, _moduleEnviorment);

                var analysisErrors = staticAnalyzer.AnalizeTree();

                tree.UpdateErrors(analysisErrors.Distinct());

                return tree;
            }
            catch (Exception e)
            {
                ProgramError[] errors = [new(0, -1, 0, 0, e.Message, _sourceFile)];

                return new AbstractSyntaxTree(new ParseSyntaxTree([], errors, _sourceFile, oldTree.SourceCode));
            }
        }

        public AbstractSyntaxTree Parse(string document)
        {
            try
            {
                Parser parser = new(new Lexer(document)
                .Lex().Where(t => t.Type != TokenType.Comment).ToArray(), _sourceFile, document);

                AbstractSyntaxTree syntaxTree = new(parser.Parse());
                StaticAnalyzer staticAnalyzer = new(syntaxTree, _analizers, _moduleEnviorment);

                // Only feeds this tree into the module environment; no analysis errors are
                // collected, so Analize has to run afterwards to report them.
                staticAnalyzer.UpdateEnviorment(syntaxTree);

                return syntaxTree;
            }
            catch (Exception e)
            {
                ProgramError[] errors = [new(0, -1, 0, 0, e.Message, _sourceFile)];

                return new AbstractSyntaxTree(new ParseSyntaxTree([], errors, _sourceFile, document));
            }
        }

        /// <summary>
        /// Unlike the other entry points, this method does not catch exceptions, so they reach the
        /// caller.
        /// </summary>
        public AbstractSyntaxTree Analize(AbstractSyntaxTree ast)
        {
            StaticAnalyzer staticAnalyzer = new(ast, _analizers, _moduleEnviorment);
            var analysisErrors = staticAnalyzer.AnalizeTree();

            ast.UpdateErrors(analysisErrors.Distinct());

            return ast;
        }


        /// <summary>
        /// used to find all analizers in domain using reflection
        /// </summary>
        private static IEnumerable<IExpressionAnalizer> InitializeAnalizers()
        {
            // Instantiates every concrete IExpressionAnalizer in the interface's assembly except
            // ExpressionTypeAnalizer; Activator throws if one of these types has no public
            // parameterless constructor.
            return (from type in typeof(IExpressionAnalizer).Assembly.GetTypes()
                   where typeof(IExpressionAnalizer).IsAssignableFrom(type) && 
                   !type.IsAbstract && 
                   type != typeof(ExpressionTypeAnalizer)
                   select Activator.CreateInstance(type)).Cast<IExpressionAnalizer>();
        }


        /// <summary>
        /// Shared by all parsers, but the query is lazy, so new analyzer instances are created
        /// every time it is enumerated.
        /// </summary>
        private static readonly IEnumerable<IExpressionAnalizer> _analizers = InitializeAnalizers();

        private readonly ProgramEnvironment _moduleEnviorment;

        /// <summary>
        /// name of file that parsing is performed on 
        /// </summary>
        private readonly string _sourceFile;
    }
}
