/*
 * Drives static analysis of a syntax tree: it first maps program, function and program-block
 * statements to the environments they resolve names in, then walks every node depth-first twice,
 * once with the type analyzer and once with the supplied statement analyzers, and finally checks
 * which root nodes the file may contain. Environment selection is stateful: the walk keeps the
 * last matched environment and reuses it for descendants, so nodes must be visited in tree order.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class StaticAnalyzer
    {
        private readonly AbstractSyntaxTree _ast;
        private readonly IEnumerable<IExpressionAnalizer> _statementAnalizers;
        private ProgramEnvironment _currentEnvironment;
        /// <summary>
        /// Maps scope-opening statements to their environment; filled by InitializeEnvironmentTree
        /// and read during the walks.
        /// </summary>
        private readonly Dictionary<ISyntaxNode, ProgramEnvironment> _envormentTree = new();

        private static readonly ExpressionTypeAnalizer _typeAnalizer = new();

        public StaticAnalyzer(AbstractSyntaxTree ast, IEnumerable<IExpressionAnalizer> statementAnalizers, ProgramEnvironment moduleEnviorment = null)
        {
            _ast = ast;
            _statementAnalizers = statementAnalizers;
            // Without a module environment, analysis starts from one built from
            // ProgramEnvironment.Global.
            _currentEnvironment = moduleEnviorment ?? new(ProgramEnvironment.Global);
        }

        public void UpdateEnviorment(AbstractSyntaxTree ast)
        {
            InitializeEnvironmentTree(ast.RootNodes.ToArray());
        }

        public IEnumerable<ProgramError> AnalizeTree()
        {
            var roots = _ast.RootNodes.ToArray();

            // Must run before the walks so SelectEnviornment can find each scope's environment.
            InitializeEnvironmentTree(roots);

            // The result is lazy: nothing runs until the caller enumerates it, and since Concat
            // enumerates in order, type analysis of all roots finishes before any statement
            // analyzer sees a node. Enumerating it twice runs every analyzer twice.
            var result = roots.SelectMany(TypeAnalysis)
                              .Concat(roots.SelectMany(AnalizeNode))
                              .Concat(SyntaxTreeRootNodesAnalyzer.Analyze(roots, _ast.SourceFile));

            return result;
        }

        private void InitializeEnvironmentTree(SyntaxNode[] roots)
        {
            var program = roots.Select(n => n.InnerNode)
                        .OfType<ProgramStatement>()
                        .FirstOrDefault();

            // With a program root, each function child gets an environment chained to the program
            // environment, and a program block shares the program environment itself.
            if (program != null)
            {
                var programEnvironment = ProgramEnviormentAnalyzer.CreateEnviorment(program, _currentEnvironment);

                _envormentTree.Add(program, programEnvironment);

                foreach (var statement in program.Children)
                {
                    if (statement is FunctionStatement fStatement)
                    {
                        _envormentTree.Add(fStatement, FunctionEnviormentAnalyzer.CreateEnviorment(fStatement, programEnvironment, _ast));
                    }
                    else if (statement is ProgramBlockStatement)
                    {
                        _envormentTree.Add(statement, programEnvironment);
                    }
                }
            }
            else
            {
                // Without a program, each root function gets an environment from the module
                // environment and it is also stored on the tree, so with several root functions
                // the last one is kept there.
                foreach (var statement in roots.Select(n => n.InnerNode).OfType<FunctionStatement>())
                {
                    var environment = FunctionEnviormentAnalyzer.CreateEnviorment(statement, _currentEnvironment, _ast);
                    _ast.Environment = environment;
                    _envormentTree.Add(statement, environment);
                }
            }
        }

        private IEnumerable<ProgramError> TypeAnalysis(SyntaxNode node)
        {
            var enviorment = SelectEnviornment(node);

            var result = _typeAnalizer.Analize(node, enviorment);
            foreach (var child in node.Children)
            {
                result = result.Concat(TypeAnalysis(child));
            }

            return result;
        }

        private IEnumerable<ProgramError> AnalizeNode(SyntaxNode node)
        {
            var env = SelectEnviornment(node);

            var result = _statementAnalizers.SelectMany(a => a.Analize(node, env));

            foreach (var child in node.Children)
            {
                result = result.Concat(AnalizeNode(child));
            }

            return result;
        }

        private ProgramEnvironment SelectEnviornment(SyntaxNode n)
        {
            // Entering a mapped statement switches the current environment; its descendants reuse
            // it until another mapped statement is reached, so nodes under a function resolve
            // names in that function's environment.
            if (_envormentTree.TryGetValue(n.InnerNode, out var environment))
            {
                _currentEnvironment = environment;
            }
            // An environment stored on the tree, as set in the program-less case, overrides the
            // tracked one for every node.
            return _ast.Environment ?? _currentEnvironment;
        }
    }

    /// <summary>
    /// Checks the file's root nodes: a single function or program root passes, an empty file gets
    /// one error, and otherwise every root except the first function or program root is reported.
    /// </summary>
    internal static class SyntaxTreeRootNodesAnalyzer
    {
        public static IEnumerable<ProgramError> Analyze(SyntaxNode[] roots, string sourceFile)
        {
            var progNode = roots.FirstOrDefault(n => IsValidRootNode(n.InnerNode));

            if (roots.Length == 1 && progNode != null)
                yield break;
            else if (roots.Length == 0)
            {
                yield return new(0, 1, 1, 1, Properties.Resources.ProgramError_FileMustHaveAtleastOneFunction, sourceFile);
                yield break;
            }

            var avoidNodes = roots.Except(progNode.ToEnumerable())
                                  .Select(n => n?.InnerNode)
                                  .NotNull()
                                  .OfType<BaseStatement>();

            foreach (var e in avoidNodes)
            {
                yield return new(e.GeneralErrorPosition, Properties.Resources.ProgramError_FileCannotContainAnyOtherNodes, sourceFile);
            }
        }

        private static bool IsValidRootNode(ISyntaxNode node) => (node is FunctionStatement or ProgramStatement) ? true : false;
    }
}
