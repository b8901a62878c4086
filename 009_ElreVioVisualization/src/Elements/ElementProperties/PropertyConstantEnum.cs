/*
 * Stores an enum-typed constant for the property grid. The base _value holds the enum's integer,
 * and VariableType turns that integer back into a T. CreateSnapshot records the raw value together
 * with typeof(T).Name. The snapshot constructor restores only _value.
 */
using System.ComponentModel;

using ElreVio.Visualization.Helper;

using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyConstantEnum<T> : BasePropertyElement
{
    /// <summary>
    /// VariableType returns this only while _value is null. The copy constructor copies it.
    /// </summary>
    private T _variableType;

    [Browsable(false)]
    public override object Value
    {
        get{ return _value; }
        set
        {
            if (Equals(_value, value))
                return;
            SetValue(value, true);
        }
    }

    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(PropertyGridEnumConverter))]
    public T VariableType
    {
        // Example: if _value is 2, Enum.ToObject returns the T member whose underlying value is 2.
        get { return _value == null ? _variableType : (T)Enum.ToObject(typeof(T), Convert.ToInt32(_value)); }
        // Stores the integer rather than the enum, so the Value setter's equality check compares
        // integers.
        set { Value = Convert.ToInt32(value); }
    }

    /// <summary>
    /// Found by name through reflection by ElementPropertyDescriptor.ShouldSerializeValue
    /// ("ShouldSerialize" + property name).
    /// </summary>
    private bool ShouldSerializeVariableType() => !IsValueDefault();

    public PropertyConstantEnum(string name,VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyConstantEnum(BasePropertyElement other) : base(other)
    {
        _variableType = ((PropertyConstantEnum<T>)other)._variableType;
    }

    public PropertyConstantEnum(PropertyEnumSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        _value = snapshot.Value;
    }

    public override BaseElementPropertySnapshot CreateSnapshot()
        => new PropertyEnumSnapshot(
                CreatElementPropertySnapshot(),
                _value,
                typeof(T).Name
                );

    /// <summary>
    /// Both sides are compared as integers, so an enum member and the plain integer with the same
    /// value count as equal.
    /// </summary>
    protected override bool IsValueDefault()
        => Convert.ToInt32(_value) == Convert.ToInt32(DefaultValue);
}
