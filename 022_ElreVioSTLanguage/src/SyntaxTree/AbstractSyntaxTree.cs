using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SyntaxTree
{
    /// <summary>
    /// Represents an abstract syntax tree.
    /// </summary>
    public class AbstractSyntaxTree
    {
        private readonly IEnumerable<IStatement> _rootStatements;

        private readonly IEnumerable<ProgramError> _parseErrors;

        private readonly IList<SyntaxNode> _rootNodes;

        private readonly List<ProgramError> _analysErrors = new List<ProgramError>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractSyntaxTree"/> class.
        /// </summary>
        /// <param name="parseTree">Parse tree that root statements are used for abstract syntax tree generating.</param>

        public AbstractSyntaxTree(ParseSyntaxTree parseTree)
        {

            // Root statements are copied into an array so the parse tree's sequence is enumerated
            // only once.
            _rootStatements = parseTree.RootStatements.ToArray();
            _parseErrors = parseTree.Errors;
            // Root nodes get a null parent; the whole wrapper tree is built eagerly here.
            _rootNodes = _rootStatements.Select(s=> CreateSyntaxNode(s, null)).ToArray();
            SourceFile = parseTree.SourceFile;
            SourceCode = parseTree.SourceCode;
        }

        /// <summary>
        /// Gets root nodes of abstract syntax tree.
        /// </summary>
        public IEnumerable<SyntaxNode> RootNodes => _rootNodes;

        /// <summary>
        /// Список указателей на ошибки, допущенные в коде.
        /// </summary>
        public IEnumerable<ProgramError> Errors => _parseErrors.Concat(_analysErrors);

        /// <summary>
        /// Gets name of source file.
        /// </summary>
        public string SourceFile { get; }

        /// <summary>
        /// Gets source code.
        /// </summary>
        public string SourceCode { get; }

        /// <summary>
        /// Окружение программы.
        /// </summary>
        public ProgramEnvironment Environment { get; set; }

        /// <summary>
        /// Добавляет информацию об ошибке.
        /// </summary>
        /// <param name="errors">Информация об ошибке.</param>
        public void AddErrors(IEnumerable<ProgramError> errors)
        {
            _analysErrors.AddRange(errors);
        }

        public void AddError(ProgramError error)
        {
            _analysErrors.Add(error);
        }

        /// <summary>
        /// Only analysis errors are replaced; parse errors set at construction are never touched.
        /// </summary>
        public void UpdateErrors(IEnumerable<ProgramError> newErrors)
        {
            _analysErrors.Clear();
            _analysErrors.AddRange(newErrors);
        }


        internal static SyntaxNode CreateSyntaxNode(ISyntaxNode node, SyntaxNode parent) 
        {
            var rnode = new SyntaxNode(node);
            // Children are built before Parent is set, so during recursion a child sees its parent
            // without Parent assigned yet.
            rnode.Children = node.Children.Select(c => CreateSyntaxNode(c, rnode)).ToArray();
            rnode.Parent = parent;
            return rnode;
        }
    }
}
