using System.ComponentModel;
using ElreVio.Visualization.Helper;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

/// <summary>A property that is true or false, or bound to a logic variable (edited with the boolean setting control).</summary>
[Serializable]
internal sealed class PropertyBoolean : BasePropertyElement
{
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

    public PropertyBoolean(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyBoolean(BasePropertyElement other) : base(other)
    {
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyValueSnapshot(CreatElementPropertySnapshot(), PropertyValueObject<int>.FromElementPropertyValue(_value));
}
