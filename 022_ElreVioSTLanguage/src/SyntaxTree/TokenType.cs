/*
 * The kinds of token the lexer can produce, grouped by the in-file comments into special tokens,
 * operators, separators, literals and comments, and keywords. Members take implicit values in
 * declaration order. Inserting or reordering members therefore changes the numeric value of every
 * later member, which matters anywhere those values are stored or compared as numbers.
 */
namespace ElreVio.STLanguage.SyntaxTree
{
    public enum TokenType
    {
        /// <summary>
        /// As the first member, with value zero, Unknown is what default(TokenType) gives.
        /// </summary>
        Unknown,
        // Special
        EoF,
        Identifier,
        NumberLiteral,
        /// <summary>
        /// ArrayKeyword sits among the special tokens rather than with the keywords further down.
        /// </summary>
        ArrayKeyword,
        // Operators
        AssignmentOperator,

        OpenParenthesis,
        CloseParenthesis,
        OpenBracket,
        CloseBracket,

        RangeOperator,

        Addition,
        Minus,
        Division,
        Multiplication,
        Power,
        ModOperator,

        AndOperator,
        OrOperator,
        NotOperator,
        XorOperator,

        GreaterOperator,
        GreaterOrEqualsOperator,

        LesserOperator,
        LesserOrEqualsOperator,

        EqualsOperator,
        NotEqualsOperator,

        // Separators
        Semicolon,
        Dot,
        Colon,
        Comma,

        // Constants & Comments
        FalseLiteral,
        TrueLiteral,
        /// <summary>
        /// Comment is its own token kind, listed with the constants.
        /// </summary>
        Comment,
        // Keywords
        FunctionKeyword,
        EndFunctionKeyword,
        ProgramKeyword,
        BeginKeyword,
        EndKeyword,
        TypeKeyword,
        EndTypeKeyword,

        VarKeyword,
        VarInputKeyword,
        EndVarKeyword,

        IfKeyword,
        ThenKeyword,
        ElseIfKeyword,
        ElseKeyword,
        EndIfKeyword,

        CaseKeyword,
        OfKeyword,
        EndCaseKeyword,

        ExitKeyword,
        ContinueKeyword,
        ReturnKeyword,

        WhileKeyword,
        DoKeyword,
        EndWhileKeyword,

        RepeatKeyword,
        UntilKeyword,
        EndRepeatKeyword,

        ForKeyword,
        ToKeyword,
        ByKeyword,
        EndForKeyword
    }
}
