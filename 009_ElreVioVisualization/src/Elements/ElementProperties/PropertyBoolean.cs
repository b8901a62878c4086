using System.ComponentModel;
using System.Drawing.Design;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

/// <summary>A property that is true or false, or bound to a logic variable (edited with the boolean setting control).</summary>
[Serializable]
internal sealed class PropertyBoolean : BasePropertyElement
{
    [Editor(typeof(PropertyBooleanEditor), typeof(UITypeEditor))]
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

    public PropertyBoolean(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyBoolean(BasePropertyElement other) : base(other)
    {
    }

    /// <summary>From its saved form (a value property's: 0 or 1, or a variable id), true or false again.</summary>
    public PropertyBoolean(PropertyValueSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        _value = snapshot.PropertyValue.IsVariableReferenceDefined()
             ? FromVariableUId(snapshot.PropertyValue.VariableId)
             : Convert.ToBoolean(snapshot.PropertyValue.Value);
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyValueSnapshot(CreatElementPropertySnapshot(), PropertyValueObject<int>.FromElementPropertyValue(_value));
}
