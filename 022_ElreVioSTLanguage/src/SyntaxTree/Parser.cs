using System;
using System.Globalization;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using static ElreVio.STLanguage.SyntaxTree.TokenType;

namespace ElreVio.STLanguage.SyntaxTree;

/// <summary>
/// Recursive-descent parser of the tokens of one file. It returns every root it finds (functions,
/// programs, VAR blocks, statements) and leaves their placement to the analyzers. A syntax error is
/// recorded, a missing expression becomes an InvalidExpression, and parsing goes on after the
/// error: a missing keyword is taken as present, a broken statement is skipped to its ';'.
/// </summary>
public class Parser(Token[] tokens, string sourceFile, string document)
{
    /// <summary>
    /// Binary operators from the lowest precedence to the highest; unary minus, NOT and ** bind
    /// tighter than all of them.
    /// </summary>
    private static readonly TokenType[][] _binaryLevels =
    [
        [OrOperator], [XorOperator], [AndOperator], [EqualsOperator, NotEqualsOperator],
        [GreaterOperator, GreaterOrEqualsOperator, LesserOperator, LesserOrEqualsOperator],
        [Addition, Minus], [Multiplication, Division, ModOperator]
    ];

    /// <summary>
    /// Tokens that begin an item. Recovery in Expect, Synchronize and ParseVarBlock never skips
    /// past them.
    /// </summary>
    private static readonly HashSet<TokenType> _itemStarts =
    [
        FunctionKeyword, ProgramKeyword, VarKeyword, VarInputKeyword, TypeKeyword, BeginKeyword, IfKeyword, CaseKeyword,
        ForKeyword, WhileKeyword, RepeatKeyword, ExitKeyword, ContinueKeyword, ReturnKeyword
    ];

    /// <summary>
    /// Keywords that close or split a block. Recovery never skips past them, so a broken statement
    /// cannot swallow its block's end.
    /// </summary>
    private static readonly HashSet<TokenType> _blockEnds =
    [
        EndFunctionKeyword, EndIfKeyword, EndCaseKeyword, EndWhileKeyword, EndRepeatKeyword, EndForKeyword, EndVarKeyword,
        EndTypeKeyword, EndKeyword, ElseKeyword, ElseIfKeyword, UntilKeyword
    ];

    private readonly List<ProgramError> _errors = new();

    /// <summary>
    /// The tokens that end each open block, innermost last; a body stops at any of them.
    /// </summary>
    private readonly List<TokenType[]> _terminators = new();

    private int _position;
    /// <summary>
    /// Starts at -1 so that an error at the first token is recorded.
    /// </summary>
    private int _lastErrorPosition = -1;

    public ParseSyntaxTree Parse() => new(ParseItems(), _errors, sourceFile, document);

    /// <summary>
    /// Reading past the end yields the last token again, so lookahead never indexes out of range.
    /// </summary>
    private Token Current => tokens[Math.Min(_position, tokens.Length - 1)];

    private Token Previous => _position > 0 ? tokens[_position - 1] : Current;

    private Token Next()
    {
        var token = Current;
        // The position never moves past EoF, so loops that call Next until some token stop there.
        if (token.Type != EoF)
            _position++;
        return token;
    }

    private bool Accept(TokenType type)
    {
        // EoF is never consumed, so loops driven by Accept cannot run off the end.
        if (Current.Type != type || type == EoF)
            return false;
        _position++;
        return true;
    }

    /// <summary>
    /// Consumes the token. When it comes later in the same statement, the tokens before it are
    /// reported and skipped; when it is missing, it is reported after the previous token.
    /// </summary>
    private bool Expect(TokenType type, string text)
    {
        if (Accept(type))
            return true;

        // Look ahead for the wanted token only up to the next statement boundary, so a missing ';'
        // or THEN is never found inside the following statement.
        int found = _position;
        while (found < tokens.Length - 1 && tokens[found].Type != type && !IsBoundary(found))
            found++;
        // EoF is never taken as found, so Expect never moves the position past the end.
        if (tokens[found].Type == type && type != EoF)
        {
            // One error at the first skipped token covers the whole skipped run. In "x := 1 2;"
            // the "2" is reported and parsing resumes after the ';'.
            Error(Current, Resources.ParserError_UnexpectedToken.Format(Current.Value));
            _position = found + 1;
            return true;
        }

        var previous = Previous;
        // A missing token is marked as one blank just past the previous token: previous at offset
        // 10, column 5, length 3 gives offset 13, column 8. At the very start there is no previous
        // token, so the current one is marked.
        Error(_position == 0 ? Current : new Token(previous.Offset + previous.Length, previous.Line, previous.Column + previous.Length, " ", Unknown),
            Resources.ParserError_Expected.Format(text));
        return false;
    }

    /// <summary>
    /// Where a statement may end or start: ';', a keyword that opens or closes a block, or a
    /// name followed by ':='.
    /// </summary>
    private bool IsBoundary(int index)
    {
        var type = tokens[index].Type;
        // A name followed by ':=' begins the next assignment, so recovery from a missing ';' stops
        // there instead of swallowing it.
        return type == Semicolon || type == EoF || _itemStarts.Contains(type) || _blockEnds.Contains(type) ||
               (type == Identifier && index + 1 < tokens.Length && tokens[index + 1].Type == AssignmentOperator);
    }

    /// <summary>
    /// Skips the rest of a broken statement, up to and with its ';'.
    /// </summary>
    private void Synchronize()
    {
        // Stops before a keyword boundary and leaves it to the caller; only a ';' is consumed.
        while (!IsBoundary(_position))
            Next();
        Accept(Semicolon);
    }

    /// <summary>
    /// Records one error per token; the errors that follow from it at the same token are dropped.
    /// </summary>
    private void Error(ICodeElement at, string message)
    {
        // Errors are keyed by parse position, not by where they point. A failed Expect followed by
        // "expression expected" at the same token yields only the first.
        if (_lastErrorPosition == _position)
            return;
        _lastErrorPosition = _position;
        _errors.Add(new ProgramError(at, message, sourceFile));
    }

    /// <summary>
    /// The text from the start token to the last token taken.
    /// </summary>
    private Token Span(Token start)
    {
        // Previous is the last consumed token. When nothing was consumed since start, the end lies
        // before start and the length clamps to 0: start at offset 20 and previous ending at 18
        // give empty text.
        int length = Math.Max(0, Previous.Offset + Previous.Length - start.Offset);
        return new Token(start.Offset, start.Line, start.Column, document.Substring(start.Offset, length), Unknown);
    }

    private static int End(ICodeElement element) => element.Offset + element.Length;

    #region Items and blocks

    private List<IStatement> ParseItems(bool stopAtCaseLabel = false, bool inProgram = false)
    {
        var items = new List<IStatement>();
        // Any open block's terminator ends the body, not only the innermost one, so a stray
        // END_WHILE in an IF within a WHILE also closes the IF body.
        while (Current.Type != EoF && !_terminators.Any(t => t.Contains(Current.Type)) &&
               !(stopAtCaseLabel && Current.Type is NumberLiteral or Minus))
        {
            int start = _position;
            var endsProgram = false;
            // Only inside a program does BEGIN go through here with endsProgram, so that "END."
            // stops the program's item list.
            var item = inProgram && Current.Type == BeginKeyword ? ParseBlock(out endsProgram) : ParseItem();
            if (item != null)
                items.Add(item);
            // After "END." the rest of the file goes back to the caller's loop as further roots.
            if (endsProgram)
                break;
            // An item that consumed nothing is reported and its token skipped. Without this the
            // loop would never advance.
            if (_position == start)
            {
                Error(Current, Resources.ParserError_UnexpectedToken.Format(Current.Value));
                Next();
            }
        }

        return items;
    }

    private List<IStatement> ParseBody(bool caseBranch, params TokenType[] terminators)
    {
        // The terminators are pushed for this body only and popped on return, so the list follows
        // the nesting.
        _terminators.Add(terminators);
        var body = ParseItems(caseBranch);
        _terminators.RemoveAt(_terminators.Count - 1);
        return body;
    }

    private IStatement ParseItem()
    {
        switch (Current.Type)
        {
            case FunctionKeyword: return ParseFunction();
            case ProgramKeyword: return ParseProgram();
            case VarKeyword:
            case VarInputKeyword: return ParseVarBlock();
            case BeginKeyword: return ParseBlock(out _);
            case Identifier: return ParseAssignment();
            case IfKeyword: return ParseIf();
            case CaseKeyword: return ParseCase();
            case ForKeyword: return ParseFor();
            case WhileKeyword: return ParseWhile();
            case RepeatKeyword: return ParseRepeat();
            case ExitKeyword: return new ExitStatement(ParseKeywordStatement());
            case ContinueKeyword: return new ContinueStatement(ParseKeywordStatement());
            case ReturnKeyword: return new ReturnStatement(ParseKeywordStatement());
            case Semicolon: return new EmptyStatement(Next());
            case TypeKeyword:
                // User types are not modelled: the TYPE block is passed over.
                while (Current.Type != EndTypeKeyword && Current.Type != EoF)
                    Next();
                Expect(EndTypeKeyword, "END_TYPE");
                Accept(Semicolon);
                return null;
            // Tokens that start no item are left unconsumed; ParseItems reports and skips them.
            default: return null;
        }
    }

    private Token ParseKeywordStatement()
    {
        var keyword = Next();
        Expect(Semicolon, "';'");
        return keyword;
    }

    /// <summary>
    /// A missing name consumes nothing and yields an empty-valued identifier at the current
    /// position.
    /// </summary>
    private Token ParseName(string what) =>
        Current.Type == Identifier ? Next() : ErrorToken(Resources.ParserError_Expected.Format(what));

    private Token ErrorToken(string message)
    {
        Error(Current, message);
        return new Token(Current.Offset, Current.Line, Current.Column, "", Identifier);
    }

    private FunctionStatement ParseFunction()
    {
        var keyword = Next();
        var name = ParseName("function name");
        // Without ':' the return type is an empty name of length 0 at the current token, and the
        // body is still parsed.
        var type = Expect(Colon, "':'")
            ? ParseType()
            : new TypeStatement(Current.Offset, 0, Current.Line, Current.Column, Current, "");
        var items = ParseBody(false, EndFunctionKeyword);
        Expect(EndFunctionKeyword, "END_FUNCTION");
        Accept(Semicolon);
        var span = Span(keyword);
        // VAR blocks are split by kind and merged. Every other item, including nested functions,
        // becomes a statement.
        var blocks = items.OfType<VariableStatement>().ToArray();
        return new FunctionStatement(span.Offset, span.Length, span.Line, span.Column, name, type,
            Merge(blocks.Where(b => b.Type == DeclarationType.Input).ToArray()),
            Merge(blocks.Where(b => b.Type == DeclarationType.Local).ToArray()),
            items.Where(i => i is not VariableStatement).ToArray());
    }

    /// <summary>
    /// Several VAR blocks of one kind become one, placed at the last of them.
    /// </summary>
    private static VariableStatement Merge(VariableStatement[] blocks) => blocks.Length switch
    {
        0 => VariableStatement.Empty,
        1 => blocks[0],
        _ => new VariableStatement(blocks.Last().Offset, blocks.Last().Length, blocks.Last().Line, blocks.Last().Column,
            blocks[0].GeneralErrorPosition, blocks.SelectMany(b => b.Variables).ToArray(), blocks[0].Type)
    };

    /// <summary>
    /// PROGRAM name, then functions, VAR blocks and a closing BEGIN ... END. (the point ends it).
    /// </summary>
    private ProgramStatement ParseProgram()
    {
        var keyword = Next();
        var name = ParseName("program name");
        Accept(Semicolon);
        var children = ParseItems(inProgram: true);
        var span = Span(keyword);
        // With no name, the keyword stands as the name element so the program still has a
        // position.
        return new ProgramStatement(span.Offset, span.Length, span.Line, span.Column, name.Value.Length > 0 ? name : keyword,
            name.Value, children);
    }

    private ProgramBlockStatement ParseBlock(out bool endsProgram)
    {
        var begin = Next();
        var body = ParseBody(false, EndKeyword);
        Expect(EndKeyword, "END");
        // "END." ends the whole program; "END" with or without ';' ends only this block.
        endsProgram = Accept(Dot);
        if (!endsProgram)
            Accept(Semicolon);
        var span = Span(begin);
        return new ProgramBlockStatement(span.Offset, span.Length, span.Line, span.Column, begin, body);
    }

    private VariableStatement ParseVarBlock()
    {
        var keyword = Next();
        var declarations = new List<DeclarationStatement>();
        // Names and stray ';' always stay in the block. Any other keyword or boundary ends it, so
        // a missing END_VAR leaves the following code to its own parsers.
        while (Current.Type is Identifier or Semicolon || Current.Type != EndVarKeyword && !IsBoundary(_position))
        {
            if (Current.Type == Identifier)
            {
                if (ParseDeclaration() is { } declaration)
                    declarations.Add(declaration);
            }
            else
            {
                Error(Current, Resources.ParserError_UnexpectedToken.Format(Current.Value));
                Next();
            }
        }

        Expect(EndVarKeyword, "END_VAR");
        Accept(Semicolon);
        var span = Span(keyword);
        return new VariableStatement(span.Offset, span.Length, span.Line, span.Column, keyword, declarations,
            keyword.Type == VarInputKeyword ? DeclarationType.Input : DeclarationType.Local);
    }

    /// <summary>
    /// name {, name} : type [:= default] ;
    /// </summary>
    private DeclarationStatement ParseDeclaration()
    {
        var start = Current;
        var names = new List<VariableInDeclarationStatement>();
        do
        {
            var name = ParseName("variable name");
            names.Add(new VariableInDeclarationStatement(name, name.Value));
        } while (Accept(Comma));

        // Without ':' the type is unknown, so the whole declaration is skipped to its ';' and
        // dropped.
        if (!Expect(Colon, "':'"))
        {
            Synchronize();
            return null;
        }

        var (type, dimensions) = ParseTypeReference();
        IExpression defaultValue = null;
        if (Accept(AssignmentOperator))
            defaultValue = Current.Type == OpenBracket ? ParseArrayDefault() : ParseExpression();
        Expect(Semicolon, "';'");
        var span = Span(start);
        return dimensions == null
            ? new DeclarationStatement(span.Offset, span.Length, span.Line, span.Column, start, names, type, defaultValue)
            : new ArrayDeclarationStatement(span.Offset, span.Length, span.Line, span.Column, start, names, type, defaultValue, dimensions);
    }

    private TypeStatement ParseType()
    {
        var start = Current;
        var (type, dimensions) = ParseTypeReference();
        var span = Span(start);
        return dimensions == null
            ? new TypeStatement(span.Offset, span.Length, span.Line, span.Column, start, type)
            : new ArrayTypeStatement(span.Offset, span.Length, span.Line, span.Column, start, type, dimensions);
    }

    /// <summary>
    /// A type name, or ARRAY [a..b {, a..b}] OF name with its dimensions.
    /// </summary>
    private (string type, IList<ArrayRange> dimensions) ParseTypeReference()
    {
        if (!Accept(ArrayKeyword))
            return (ParseName("type name").Value, null);

        var dimensions = new List<ArrayRange>();
        Expect(OpenBracket, "'['");
        do
        {
            // Bounds are integer literals with an optional '-': "ARRAY [-2..5]" gives the range
            // (-2, 5). Their order is not checked here.
            int start = ParseBound();
            Expect(RangeOperator, "'..'");
            dimensions.Add(new ArrayRange(start, ParseBound()));
        } while (Accept(Comma));

        Expect(CloseBracket, "']'");
        Expect(OfKeyword, "OF");
        return (ParseName("type name").Value, dimensions);
    }

    private int ParseBound()
    {
        var negative = Accept(Minus);
        // NumberStyles.None accepts digits only, so the sign comes as its own Minus token and the
        // magnitude must fit in int. "-2147483648" is reported because 2147483648 does not fit.
        if (Current.Type == NumberLiteral && int.TryParse(Current.Value, NumberStyles.None, CultureInfo.InvariantCulture, out var bound))
        {
            Next();
            return negative ? -bound : bound;
        }

        Error(Current, Resources.ProgramError_MustBeIntLiteral);
        return 0;
    }

    private ArrayDefaultValueExpression ParseArrayDefault()
    {
        var open = Next();
        var values = new List<IExpression>();
        if (Current.Type != CloseBracket)
            values.AddRange(ParseExpressionList());
        Expect(CloseBracket, "']'");
        var span = Span(open);
        return new ArrayDefaultValueExpression(span.Offset, span.Length, span.Line, span.Column, values);
    }

    #endregion

    #region Statements

    /// <summary>
    /// name := e; a[i] := e; or x.3 := e;
    /// </summary>
    private AssignmentStatement ParseAssignment()
    {
        var name = Next();
        IAssignmentTarget target = new VariableAssignmentTarget(name.Value);
        if (Accept(OpenBracket))
        {
            target = new ArrayAssignmentTarget(name.Value, ParseExpressionList());
            Expect(CloseBracket, "']'");
        }
        else if (Accept(Dot))
        {
            target = new BitAssignmentTarget(name.Value, ParseBitNumber());
        }

        var targetSpan = Span(name);
        if (!Expect(AssignmentOperator, "':='"))
        {
            Synchronize();
            return null;
        }

        var expression = ParseExpression();
        // Taken before the ';', so an assignment's span excludes it, while block statements' spans
        // include their trailing ';'.
        var span = Span(name);
        Expect(Semicolon, "';'");
        return new AssignmentStatement(span, targetSpan, target, expression);
    }

    private IfStatement ParseIf()
    {
        var keyword = Next();
        var condition = ParseExpression();
        Expect(ThenKeyword, "THEN");
        var body = ParseBody(false, ElseIfKeyword, ElseKeyword, EndIfKeyword);
        var elseIfs = new List<ElseIfStatement>();
        while (Current.Type == ElseIfKeyword)
        {
            var elseIf = Next();
            var elseIfCondition = ParseExpression();
            Expect(ThenKeyword, "THEN");
            var elseIfBody = ParseBody(false, ElseIfKeyword, ElseKeyword, EndIfKeyword);
            var elseIfSpan = Span(elseIf);
            elseIfs.Add(new ElseIfStatement(elseIfSpan.Offset, elseIfSpan.Length, elseIfSpan.Line, elseIfSpan.Column, elseIf,
                elseIfCondition, elseIfBody));
        }

        var elseStatement = ParseElse(EndIfKeyword);
        Expect(EndIfKeyword, "END_IF");
        Accept(Semicolon);
        var span = Span(keyword);
        return new IfStatement(span.Offset, span.Length, span.Line, span.Column, keyword, condition, body, elseIfs, elseStatement);
    }

    private ElseStatement ParseElse(TokenType end)
    {
        if (Current.Type != ElseKeyword)
            return null;
        var keyword = Next();
        var body = ParseBody(false, end);
        var span = Span(keyword);
        return new ElseStatement(span.Offset, span.Length, span.Line, span.Column, keyword, body);
    }

    /// <summary>
    /// CASE e OF labels: statements ... [ELSE statements] END_CASE; a label is an integer or a range
    /// a..b.
    /// </summary>
    private CaseOfStatement ParseCase()
    {
        var keyword = Next();
        var selector = ParseExpression();
        Expect(OfKeyword, "OF");
        var cases = new List<CaseStatement>();
        while (Current.Type is NumberLiteral or Minus)
        {
            var first = Current;
            var labels = new List<IExpression>();
            do
            {
                // Labels are parsed at the unary level. In "1+2:" the '+' is reported and "+2"
                // skipped up to ':'.
                var label = ParseUnary();
                if (Accept(RangeOperator))
                {
                    var right = ParseUnary();
                    // The range spans both ends: '1' at offset 40 and '5' at offset 43 with length
                    // 1 give offset 40, length 4.
                    label = new RangeExpression(label.Offset, End(right) - label.Offset, label.Line, label.Column, label, right);
                }

                labels.Add(label);
            } while (Accept(Comma));

            Expect(Colon, "':'");
            var body = ParseBody(true, ElseKeyword, EndCaseKeyword);
            var caseSpan = Span(first);
            cases.Add(new CaseStatement(caseSpan.Offset, caseSpan.Length, caseSpan.Line, caseSpan.Column, first, labels, body));
        }

        var elseStatement = ParseElse(EndCaseKeyword);
        Expect(EndCaseKeyword, "END_CASE");
        Accept(Semicolon);
        var span = Span(keyword);
        return new CaseOfStatement(span.Offset, span.Length, span.Line, span.Column, keyword, selector, cases, elseStatement);
    }

    private ForStatement ParseFor()
    {
        var keyword = Next();
        var name = ParseName("counter variable");
        Expect(AssignmentOperator, "':='");
        var start = ParseExpression();
        var counterSpan = Span(name);
        var counter = new AssignmentStatement(counterSpan, counterSpan, new VariableAssignmentTarget(name.Value), start);
        Expect(ToKeyword, "TO");
        var limit = ParseExpression();
        var step = Accept(ByKeyword) ? ParseExpression() : null;
        Expect(DoKeyword, "DO");
        var body = ParseBody(false, EndForKeyword);
        Expect(EndForKeyword, "END_FOR");
        Accept(Semicolon);
        var span = Span(keyword);
        return new ForStatement(span.Offset, span.Length, span.Line, span.Column, keyword, body, counter, limit, step);
    }

    private WhileStatement ParseWhile()
    {
        var keyword = Next();
        var condition = ParseExpression();
        Expect(DoKeyword, "DO");
        var body = ParseBody(false, EndWhileKeyword);
        Expect(EndWhileKeyword, "END_WHILE");
        Accept(Semicolon);
        var span = Span(keyword);
        return new WhileStatement(span.Offset, span.Length, span.Line, span.Column, keyword, condition, body);
    }

    private RepeatStatement ParseRepeat()
    {
        var keyword = Next();
        // END_REPEAT also ends the body. With UNTIL missing, the Expect below reports it, and the
        // "expression expected" at the same token is then dropped.
        var body = ParseBody(false, UntilKeyword, EndRepeatKeyword);
        Expect(UntilKeyword, "UNTIL");
        var condition = ParseExpression();
        Expect(EndRepeatKeyword, "END_REPEAT");
        Accept(Semicolon);
        var span = Span(keyword);
        return new RepeatStatement(span.Offset, span.Length, span.Line, span.Column, keyword, condition, body);
    }

    #endregion

    #region Expressions

    private IExpression ParseExpression() => ParseBinary(0);

    private List<IExpression> ParseExpressionList()
    {
        var expressions = new List<IExpression>();
        do
        {
            expressions.Add(ParseExpression());
        } while (Accept(Comma));

        return expressions;
    }

    private IExpression ParseBinary(int level)
    {
        if (level == _binaryLevels.Length)
            return ParseUnary();

        var left = ParseBinary(level + 1);
        // The loop makes each level left-associative: a - b - c becomes (a - b) - c.
        while (_binaryLevels[level].Contains(Current.Type))
        {
            var operation = Next().Type;
            var right = ParseBinary(level + 1);
            int offset = left.Offset, length = End(right) - left.Offset, line = left.Line, column = left.Column;
            left = operation switch
            {
                OrOperator => new OrExpression(offset, length, line, column, left, right),
                XorOperator => new XorExpression(offset, length, line, column, left, right),
                AndOperator => new AndExpression(offset, length, line, column, left, right),
                EqualsOperator => new EqualityExpression(offset, length, line, column, left, right),
                NotEqualsOperator => new NotEqualityExpression(offset, length, line, column, left, right),
                GreaterOperator => new GreaterThanExpression(offset, length, line, column, left, right),
                GreaterOrEqualsOperator => new GreaterOrEqualsThanExpression(offset, length, line, column, left, right),
                LesserOperator => new LesserThanExpression(offset, length, line, column, left, right),
                LesserOrEqualsOperator => new LesserOrEqualsThanExpression(offset, length, line, column, left, right),
                Addition => new AdditionExpression(offset, length, line, column, left, right),
                Minus => new SubtractionExpression(offset, length, line, column, left, right),
                Multiplication => new MultiplicationExpression(offset, length, line, column, left, right),
                Division => new DivisionExpression(offset, length, line, column, left, right),
                _ => (IExpression)new ModuloExpression(offset, length, line, column, left, right)
            };
        }

        return left;
    }

    /// <summary>
    /// -e, NOT e, and a ** e (right-associative).
    /// </summary>
    private IExpression ParseUnary()
    {
        var start = Current;
        if (Accept(Minus) || Accept(NotOperator))
        {
            // The operand is another unary, so -2 ** 2 is -(2 ** 2) and NOT a = b is (NOT a) = b.
            var operand = ParseUnary();
            return start.Type == Minus
                ? new NegationExpression(start.Offset, End(operand) - start.Offset, start.Line, start.Column, operand)
                : new NotExpression(start.Offset, End(operand) - start.Offset, start.Line, start.Column, operand);
        }

        var expression = ParsePostfix();
        if (!Accept(Power))
            return expression;
        // The exponent is parsed as a unary, so 2 ** 3 ** 2 is 2 ** (3 ** 2), and 2 ** -1 is
        // accepted.
        var exponent = ParseUnary();
        return new PowerOfExpression(expression.Offset, End(exponent) - expression.Offset, expression.Line, expression.Column,
            expression, exponent);
    }

    /// <summary>
    /// A primary expression followed by bit accesses: x.3
    /// </summary>
    private IExpression ParsePostfix()
    {
        var expression = ParsePrimary();
        while (Accept(Dot))
        {
            var bit = ParseBitNumber();
            expression = new BitAccessExpression(expression.Offset, End(bit) - expression.Offset, expression.Line,
                expression.Column, expression, bit);
        }

        return expression;
    }

    private IntegerExpression ParseBitNumber()
    {
        var token = Current;
        // A missing or non-digit bit number is reported and becomes bit 0, with nothing consumed.
        if (token.Type == NumberLiteral && uint.TryParse(token.Value, NumberStyles.None, CultureInfo.InvariantCulture, out var bit))
        {
            Next();
            return new IntegerExpression(token.Offset, token.Length, token.Line, token.Column, bit);
        }

        Error(token, Resources.ProgramError_MustBeIntLiteral);
        return new IntegerExpression(token.Offset, token.Length, token.Line, token.Column, 0);
    }

    private IExpression ParsePrimary()
    {
        var token = Current;
        switch (token.Type)
        {
            case NumberLiteral:
                Next();
                return ParseNumber(token);
            case TrueLiteral:
            case FalseLiteral:
                Next();
                return new BooleanExpression(token.Offset, token.Length, token.Line, token.Column, token.Type == TrueLiteral);
            case OpenParenthesis:
            {
                Next();
                var inner = ParseExpression();
                Expect(CloseParenthesis, "')'");
                var span = Span(token);
                return new GroupingExpression(span.Offset, span.Length, span.Line, span.Column, inner);
            }
            case Identifier:
            {
                Next();
                // A name followed by '(' is a call, including f() with no arguments. '[' makes an
                // index access; otherwise it is a variable.
                if (Accept(OpenParenthesis))
                {
                    var arguments = Current.Type == CloseParenthesis ? new List<IExpression>() : ParseExpressionList();
                    Expect(CloseParenthesis, "')'");
                    var span = Span(token);
                    return new FunctionInvocationExpression(span.Offset, span.Length, span.Line, span.Column, arguments, token.Value);
                }

                if (Accept(OpenBracket))
                {
                    var indexes = ParseExpressionList();
                    Expect(CloseBracket, "']'");
                    var span = Span(token);
                    return new ArrayIndexInvocationExpression(span.Offset, span.Length, span.Line, span.Column, indexes,
                        new VariableExpression(token, token.Value));
                }

                return new VariableExpression(token, token.Value);
            }
            default:
                Error(token, Resources.ParserError_ExpressionExpected);
                // The offending token is not consumed; the caller's Expect or the ParseItems guard
                // moves past it.
                return new InvalidExpression(token.Offset, token.Length, token.Line, token.Column);
        }
    }

    private IExpression ParseNumber(Token token)
    {
        // Any '.', 'e' or 'E' makes the literal a float, so "1e3" reads as 1000. Integer literals
        // are unsigned, so "4294967296" exceeds uint and is reported.
        var isFloat = token.Value.IndexOfAny(['.', 'e', 'E']) >= 0;
        // The invariant culture keeps '.' as the decimal separator on every machine.
        if (isFloat && float.TryParse(token.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var real))
            return new FloatExpression(token.Offset, token.Length, token.Line, token.Column, real);
        if (!isFloat && uint.TryParse(token.Value, NumberStyles.None, CultureInfo.InvariantCulture, out var integer))
            return new IntegerExpression(token.Offset, token.Length, token.Line, token.Column, integer);

        Error(token, Resources.ParserError_InvalidNumber.Format(token.Value));
        return new InvalidExpression(token.Offset, token.Length, token.Line, token.Column);
    }

    #endregion
}
