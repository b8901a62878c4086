using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.SyntaxTree.Symbols;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers;

/// <summary>
/// Collects the symbols of a tree in source order: function declarations and calls, variable
/// declarations and uses.
/// </summary>
public class SymbolAnalyzer
{
    public IEnumerable<ISymbol> SelectSymbolsFromTree(AbstractSyntaxTree tree)
    {
        var environment = tree.Environment;
        // Without an environment nothing can be resolved, so no symbols are returned.
        if (environment == null)
            return Enumerable.Empty<ISymbol>();

        // ToArray walks the tree once, so enumerating the result again does not repeat the walk.
        return tree.RootNodes.SelectMany(n => SelectSymbols(n.InnerNode, environment, tree.SourceFile)).ToArray();
    }

    private static IEnumerable<ISymbol> SelectSymbols(ISyntaxNode node, SourceModel.ProgramEnvironment environment, string sourceFile)
    {
        // A node yields at most one symbol, ahead of its children's symbols, which keeps them in
        // source order.
        ISymbol symbol = node switch
        {
            FunctionStatement f when environment.GetFunction(f.Name) is { } function =>
                new FunctionDeclarationSymbol(function, f.NamePosition, sourceFile),
            // A call of a function not declared yet still names it, so dependants are found.
            FunctionInvocationExpression call => new FunctionInvocationSymbol(
                environment.GetFunction(call.Name) ?? new Function(call.Name, StType.Undefined, [], [], false),
                call.Offset, call.Name.Length, call.Line, call.Column, sourceFile),
            VariableInDeclarationStatement v => VariableSymbolOf(v.Name, v),
            VariableExpression v => VariableSymbolOf(v.Name, v),
            AssignmentStatement a => VariableSymbolOf(a.Target.Identifier, a, a.Target.Identifier.Length),
            _ => null
        };

        // A name the environment does not know gives no symbol.
        ISymbol VariableSymbolOf(string name, ICodeElement element, int? length = null) =>
            environment.GetVariable(name) is { } variable
                ? new VariableSymbol(variable, element.Offset, length ?? element.Length, element.Line, element.Column, sourceFile)
                : null;

        var children = node.Children.SelectMany(c => SelectSymbols(c, environment, sourceFile));
        return symbol == null ? children : symbol.ToEnumerable().Concat(children);
    }
}

/// <summary>
/// Words of the language that cannot name a variable or a function.
/// </summary>
public static class ReservedKeyWords
{
    /// <summary>
    /// Keywords, word operators and literals with their token kinds, in any case.
    /// </summary>
    internal static IReadOnlyDictionary<string, TokenType> Words { get; } = new Dictionary<string, TokenType>(System.StringComparer.OrdinalIgnoreCase)
    {
        ["FUNCTION"] = TokenType.FunctionKeyword, ["END_FUNCTION"] = TokenType.EndFunctionKeyword,
        ["PROGRAM"] = TokenType.ProgramKeyword, ["BEGIN"] = TokenType.BeginKeyword, ["END"] = TokenType.EndKeyword,
        ["TYPE"] = TokenType.TypeKeyword, ["END_TYPE"] = TokenType.EndTypeKeyword,
        ["VAR"] = TokenType.VarKeyword, ["VAR_INPUT"] = TokenType.VarInputKeyword, ["END_VAR"] = TokenType.EndVarKeyword,
        ["IF"] = TokenType.IfKeyword, ["THEN"] = TokenType.ThenKeyword, ["ELSIF"] = TokenType.ElseIfKeyword,
        ["ELSE"] = TokenType.ElseKeyword, ["END_IF"] = TokenType.EndIfKeyword,
        ["CASE"] = TokenType.CaseKeyword, ["OF"] = TokenType.OfKeyword, ["END_CASE"] = TokenType.EndCaseKeyword,
        ["EXIT"] = TokenType.ExitKeyword, ["CONTINUE"] = TokenType.ContinueKeyword, ["RETURN"] = TokenType.ReturnKeyword,
        ["WHILE"] = TokenType.WhileKeyword, ["DO"] = TokenType.DoKeyword, ["END_WHILE"] = TokenType.EndWhileKeyword,
        ["REPEAT"] = TokenType.RepeatKeyword, ["UNTIL"] = TokenType.UntilKeyword, ["END_REPEAT"] = TokenType.EndRepeatKeyword,
        ["FOR"] = TokenType.ForKeyword, ["TO"] = TokenType.ToKeyword, ["BY"] = TokenType.ByKeyword, ["END_FOR"] = TokenType.EndForKeyword,
        ["ARRAY"] = TokenType.ArrayKeyword, ["MOD"] = TokenType.ModOperator, ["AND"] = TokenType.AndOperator,
        ["OR"] = TokenType.OrOperator, ["NOT"] = TokenType.NotOperator, ["XOR"] = TokenType.XorOperator,
        ["TRUE"] = TokenType.TrueLiteral, ["FALSE"] = TokenType.FalseLiteral,
    };

    /// <summary>
    /// Matching ignores case, so "end_if" is reserved too.
    /// </summary>
    public static bool IsReserved(string word) => Words.ContainsKey(word);
}
