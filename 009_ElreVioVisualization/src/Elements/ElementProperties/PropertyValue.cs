/*
 * Holds an integer-like property that can also point to a variable, edited with
 * PropertyValueEditor. Snapshots store it as a PropertyValueObject<int>: a variable keeps only its
 * unique id, and any other value is converted to int. On restore, a defined id is resolved through
 * FromVariableUId, otherwise the stored literal is used.
 */
using System.ComponentModel;
using System.Drawing.Design;

using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Helper;

using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyValue : BasePropertyElement
{
    [Editor(typeof(PropertyValueEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyGridValueConverter))]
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

    public PropertyValue(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyValue(BasePropertyElement other) : base(other)
    {
    }

    public PropertyValue(PropertyValueSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        // An empty VariableId means no reference, so the stored integer is taken as the value.
        _value = snapshot.PropertyValue.IsVariableReferenceDefined()
             ? FromVariableUId(snapshot.PropertyValue.VariableId)
             : snapshot.PropertyValue.Value;
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyValueSnapshot(
            CreatElementPropertySnapshot(),
            PropertyValueObject<int>.FromElementPropertyValue(_value)
            );
}
