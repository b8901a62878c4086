/*
 * Defines the two-operand expression nodes. BinaryExpression holds Left and Right, yields them as
 * children in that order, and prints them around the operator text. Each concrete class supplies
 * that text through Operation and the operand types it accepts through SupportedTypes. Three
 * intermediate bases each share one static type list: AnyNumber for arithmetic, Bool for logical
 * operators, and AnyNumber or Bool for comparisons. Modulo, power and range declare their own
 * lists.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Expressions;

public abstract class BinaryExpression : BaseExpression
{
    /// <summary>
    /// Operator text used by ToString; for example, an AdditionExpression over variables a and b
    /// prints "a + b".
    /// </summary>
    public abstract string Operation { get; }
    /// <summary>
    /// Operand types this operator accepts; each subclass returns a static readonly array shared by
    /// all its nodes rather than one built per node.
    /// </summary>
    public abstract IEnumerable<StType> SupportedTypes { get; }

    /// <summary>
    /// Relies on each operand's own ToString, so nested nodes print recursively; parentheses appear
    /// only where a GroupingExpression adds them.
    /// </summary>
    public override string ToString()
    {
        return $"{Left} {Operation} {Right}";
    }

    protected BinaryExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : base(offset, length, line, column)
    {
        Left = left;
        Right = right;
    }

    public IExpression Left { get; }
    public IExpression Right { get; }
    
    /// <summary>
    /// This iterator yields Left before Right, so tree walks visit the operands in that order.
    /// </summary>
    public override IEnumerable<IExpression> Children
    {
        get
        {
            yield return Left;
            yield return Right;
        }
    }
}

public abstract class NumberBinaryExpression : BinaryExpression
{
    /// <summary>
    /// The single AnyNumber entry is shared by every arithmetic node derived from this base.
    /// </summary>
    private static readonly IEnumerable<StType> _types = new[]{ StType.AnyNumber };
    
    protected NumberBinaryExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : base(offset, length, line, column, left, right)
    {
    }

    public override IEnumerable<StType> SupportedTypes => _types;
}

public abstract class LogicalBinaryExpression : BinaryExpression
{
    /// <summary>
    /// Logical operators accept Bool operands only.
    /// </summary>
    private static readonly IEnumerable<StType> _types = new[] { StType.Bool };
    
    protected LogicalBinaryExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : base(offset, length, line, column, left, right)
    {
    }

    public override IEnumerable<StType> SupportedTypes => _types;
}

public abstract class ComparsionBinaryExpression : BinaryExpression
{
    /// <summary>
    /// One list covering both numbers and Bool is shared by the equality and ordering operators
    /// alike.
    /// </summary>
    private static readonly IEnumerable<StType> _types = new[] { StType.AnyNumber, StType.Bool };
    
    protected ComparsionBinaryExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : base(offset, length, line, column, left, right)
    {
    }

    public override IEnumerable<StType> SupportedTypes => _types;
}

/// <summary>
/// The concrete arithmetic nodes differ only in Operation; +, -, * and / all inherit the AnyNumber
/// list.
/// </summary>
public class AdditionExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : NumberBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "+";
}

public class SubtractionExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : NumberBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "-";
}

public class MultiplicationExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : NumberBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "*";
}

public class DivisionExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : NumberBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "/";
}

/// <summary>
/// Derives from BinaryExpression directly; the device's Mod is an integer remainder, so it takes
/// UDINT operands only.
/// </summary>
public class ModuloExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : BinaryExpression(offset, length, line, column, left, right)
{
    /// <summary>
    /// This class derives from BinaryExpression directly, so it states its own list: a single Int
    /// entry instead of the AnyNumber list the arithmetic operators share.
    /// </summary>
    private static readonly IEnumerable<StType> _types = new[]{ StType.Int };
    
    public override IEnumerable<StType> SupportedTypes => _types;
    /// <summary>
    /// Printed as a word, for example "a mod b".
    /// </summary>
    public override string Operation => "mod";
}

/// <summary>
/// Computed in REAL, as the pow function: takes REAL operands only.
/// </summary>
public class PowerOfExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : NumberBinaryExpression(offset, length, line, column, left, right)
{
    /// <summary>
    /// Overrides the inherited AnyNumber list with Real only; the node still counts as a
    /// NumberBinaryExpression for any code that tests for that base type.
    /// </summary>
    private static readonly IEnumerable<StType> _types = new[] { StType.Real };

    public override IEnumerable<StType> SupportedTypes => _types;
    public override string Operation => "**";
}

/// <summary>
/// Comparison nodes differ only in Operation and inherit the numeric-or-Bool list from
/// ComparsionBinaryExpression.
/// </summary>
public class EqualityExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "==";
}

public class NotEqualityExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "!=";
}

public class GreaterThanExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => ">";
}

public class LesserThanExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "<";
}

public class GreaterOrEqualsThanExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => ">=";
}

public class LesserOrEqualsThanExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : ComparsionBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "<=";
}

/// <summary>
/// Logical operators print as lower-case words, for example "x and y".
/// </summary>
public class AndExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : LogicalBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "and";
}

public class OrExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : LogicalBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "or";
}

public class XorExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : LogicalBinaryExpression(offset, length, line, column, left, right)
{
    public override string Operation => "xor";
}

/// <summary>
/// Range derives from BinaryExpression directly and declares its own AnyNumber list, so by base
/// type it is neither an arithmetic nor a comparison node; it prints as "a..b".
/// </summary>
public class RangeExpression(int offset, int length, int line, int column, IExpression left, IExpression right) : BinaryExpression(offset, length, line, column, left, right)
{
    private static readonly IEnumerable<StType> _types = new[] { StType.AnyNumber };

    public override IEnumerable<StType> SupportedTypes => _types;
    public override string Operation => "..";
}
