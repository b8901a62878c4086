/*
 * Holds a constant property value that is edited through PropertyGridValueConverter. Setting Value
 * goes through SetValue only when the value actually differs. Snapshots carry the raw _value, and
 * the snapshot constructor writes it straight back. Only REAL-typed properties supply a
 * deserialization converter.
 */
using System.ComponentModel;

using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Serialization;

using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal sealed class PropertyConstantValue : BasePropertyElement
{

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

    /// <summary>
    /// The descriptor finds this method by reflection to decide whether the grid shows the value as
    /// changed from its default.
    /// </summary>
    private bool ShouldSerializeValue() => !IsValueDefault();

    public PropertyConstantValue(string name, VariableType typeProperty) : base(name,typeProperty)
    {
    }

    public PropertyConstantValue(BasePropertyElement other) : base(other)
    {
    }

    public PropertyConstantValue(PropertyConstantSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        // Assigns the field directly, so SetValue and its side effects are skipped on restore.
        _value = snapshot.Value;
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyConstantSnapshot(
            CreatElementPropertySnapshot(),
            _value
            );

    protected override PropertyDeserializationValueConverter? DeserializationConverter
    {
        get
        {
            // Only RP_TYPE_REAL gets the legacy float converter. Every other type returns null and
            // uses no converter.
            if (TypeProperty == VariableType.RP_TYPE_REAL)
            {
                return new LegacyFloatPropertyDeserializationValueConverter();
            }

            return null;
        }
    }
}
