/*
 * Holds a decimal-places property whose value may be a number or the literal "Авто" string. Auto
 * is derived rather than stored directly: IsAuto returns true when _value is that string,
 * otherwise the _auto flag. The copy constructor, CreateSnapshot and the snapshot constructor all
 * go through IsAuto, so the string form also sets the flag.
 */
using System.ComponentModel;

using ElreVio.Visualization.Helper;

using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyDecimalPlaces : BasePropertyElement
{
    private bool _auto;

    /// <summary>
    /// RefreshProperties.All makes the grid re-read every property after a change.
    /// </summary>
    [RefreshProperties(RefreshProperties.All)]
    [TypeConverter(typeof(PropertyDecimalPlacesConverter))]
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

    private bool ShouldSerializeValue() => !IsValueDefault();

    [Browsable(false)]
    public bool Auto
    {
        // Reads through IsAuto, so a value equal to the literal string reports true even when
        // _auto is false.
        get { return IsAuto(); }
        set { _auto = value; }
    }

    public PropertyDecimalPlaces(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyDecimalPlaces(BasePropertyElement other) : base(other)
    {
        // Copies the derived state, not the raw field, so the literal string in other's value
        // yields true.
        _auto = ((PropertyDecimalPlaces)other).IsAuto();
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyDecimalPlacesSnapshot(
            CreatElementPropertySnapshot(),
            _value,
            IsAuto()
            );

    public PropertyDecimalPlaces(PropertyDecimalPlacesSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        _value = snapshot.Value;
        // Runs after _value is set. The result is true only when the restored value is the literal
        // string, because _auto is still false at this point.
        _auto = Auto;
    }

    private bool IsAuto()
    {
        // The comparison ignores case under the invariant culture. A non-string value falls
        // through to _auto.
        if (_value is string && string.Equals((string)_value, "Авто", StringComparison.InvariantCultureIgnoreCase))
		{
            return true;
		}

        return _auto;
    }
}
