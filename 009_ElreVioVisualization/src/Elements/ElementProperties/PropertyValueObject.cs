/*
 * Immutable pair of a literal struct value and a variable id, compared by value through
 * ValueObject. A non-empty id means the property refers to a variable, and Value is then just
 * default. FromElementPropertyValue builds one from whatever object a property holds.
 */
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;
public sealed class PropertyValueObject<TValue> : ValueObject<PropertyValueObject<TValue>> where TValue : struct
{
    public TValue Value { get; init; }

    public Guid VariableId { get; init; }

    public PropertyValueObject(TValue value, Guid variableId)
    {
        Value = value;
        VariableId = variableId;
    }

    /// <summary>
    /// Example: an IVariableDescriptor with id G gives (default, G), and the boxed integer 5 for
    /// ushort gives (5, Guid.Empty).
    /// </summary>
    public static PropertyValueObject<TValue> FromElementPropertyValue(object value)
        => value switch
        {
            IVariableDescriptor descriptor
                => new PropertyValueObject<TValue>(default, descriptor.UniqueId),
            _ => new PropertyValueObject<TValue>((TValue)Convert.ChangeType(value, typeof(TValue)), Guid.Empty),
        };

    /// <summary>
    /// Guid.Empty marks a literal value. Any other id marks a variable reference.
    /// </summary>
    public bool IsVariableReferenceDefined() => VariableId != Guid.Empty;

    /// <summary>
    /// Two instances are equal when both the id and the value match, in that order.
    /// </summary>
    protected override IEnumerable<object> GetEqualityAttributes()
    {
        yield return VariableId;
        yield return Value;
    }
}
