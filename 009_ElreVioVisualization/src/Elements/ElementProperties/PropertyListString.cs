/*
 * Holds a property that pairs a value with a ushort-keyed list of strings. The value can be a
 * variable reference, a ButtonEvent or a plain value. Snapshots turn the value into a
 * PropertyValueObject<ushort> and store the list as parallel key and value arrays. Restoring zips
 * those arrays back into a dictionary. Variable references that cannot be resolved during restore
 * or ByTransitionCondition are announced through a VariableReferenceNotResolvedEvent, and _value
 * holds a NonResolvedProperty placeholder. The list is serialized unless it is exactly the single
 * default entry.
 */
using System.ComponentModel;
using System.Drawing.Design;

using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Properties;

using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyListString : BasePropertyElement
{
    /// <summary>
    /// Maps a ushort key to its string. The name constructor seeds it with key 0 mapped to
    /// Resources.String4.
    /// </summary>
    private Dictionary<ushort, string> _values;

    [Editor(typeof(PropertyVariableEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyVariableConverter))]
    public override object Value
    {
        get { return _value; }
        set
        {
            if (Equals(_value, value))
                return;
            SetValue(value, true);
        }
    }

    /// <summary>
    /// Keys and Values are enumerated from the same dictionary, so index i in both arrays belongs
    /// to one entry. The value becomes an id if it is an IVariableDescriptor, otherwise it is
    /// converted to ushort.
    /// </summary>
    public override BaseElementPropertySnapshot CreateSnapshot()
        => new PropertyListStringSnapshot(
                CreatElementPropertySnapshot(),
                PropertyValueObject<ushort>.FromElementPropertyValue(_value),
                _values.Keys,
                _values.Values
                );

    /// <summary>
    /// Unlike the sibling classes, this compares _value to DefaultValue directly instead of calling
    /// IsValueDefault.
    /// </summary>
    private bool ShouldSerializeValue() => !Equals(_value, DefaultValue);



    [MyDisplayName("String65")]
    [MyDescription("String66")]
    [Editor(typeof(PropertyListStringEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyListStringConverter))]
    public Dictionary<ushort, string> StringList
    {
        get { return _values; }
        set { _values = value; }
    }

    private bool ShouldSerializeStringList()
    {
        // Any count other than one, including an empty list, is serialized.
        if (_values.Count != 1)
        {
            return true;
        }

        // A single entry is treated as default only when key 0 holds Resources.String4; if the one
        // key is not 0, the list is serialized.
        return !_values.TryGetValue(0, out var first) || !Equals(Resources.String4, first);
    }

    public PropertyListString(string name, VariableType typeProperty) : base(name, typeProperty)
    {
        _values = new Dictionary<ushort, string> 
        { 
            { 0, Resources.String4 } 
        };
    }

    internal PropertyListString(Dictionary<ushort,string> values, VariableType typeProperty)
        : base(string.Empty, typeProperty)
    {
        // Keeps the caller's dictionary object itself, so later changes through either reference
        // are visible to both.
        _values = values;
    }

    public PropertyListString(BasePropertyElement other) : base(other)
    {
        PropertyListString propertyListString = (PropertyListString)other;
        // Copies the entries into a new dictionary, so edits to the copy leave other untouched.
        _values = new Dictionary<ushort, string>(propertyListString._values);
    }

    internal static PropertyListString ByTransitionCondition(
        Dictionary<ushort, string> values,
        VariableType typeProperty,
        object value)
    {
        var property = new PropertyListString(values, typeProperty);

        // A ButtonEvent is kept, and a Guid becomes a NonResolvedProperty after the event is
        // raised. Any other value throws NotSupportedException.
        property._value = value switch
        {
            ButtonEvent => value,
            Guid variableUId => FromVariableUId(variableUId, property),
            _ => throw new NotSupportedException()
        };

        return property;
    }

    public PropertyListString(PropertyListStringSnapshot snapshot)
        : base(snapshot.ElementPropertySnapshot)
    {

        // Passes this instance so the raised event points at the property being built.
        _value = snapshot.PropertyValue.IsVariableReferenceDefined()
             ? FromVariableUId(snapshot.PropertyValue.VariableId,this)
             : snapshot.PropertyValue.Value;

        // Pairs keys and values by index. A duplicate key makes ToDictionary throw, and a values
        // array shorter than the keys array throws IndexOutOfRangeException.
        _values = snapshot.StringListKeys
            .Select((item, i) => (item, snapshot.StringlistValues[i]))
            .ToDictionary(item => item.Item1, item => item.Item2);
    }

    private static NonResolvedProperty FromVariableUId(
        Guid variableUId,
        PropertyListString property)
    {
        // The event carries the id, a handle to the _value field from GetFieldHandle, the owning
        // property and its default value.
        DomainEvents.Raise(new VariableReferenceNotResolvedEvent(
            variableUId, typeof(PropertyListString).GetFieldHandle(nameof(_value)),
            property,
            property.DefaultValue));
        return new NonResolvedProperty();
    }
}
