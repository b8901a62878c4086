/*
 * Holds a date/time property whose Value is edited by a custom editor and converter. It also
 * carries a DateTime, a display format and a date-visibility flag. The copy and snapshot
 * constructors carry all four pieces of state. During a snapshot restore, a Guid value is treated
 * as a variable reference and resolved through FromVariableUId. The "is default" test looks only
 * at the three extra fields, never at Value.
 */
using System.ComponentModel;
using System.Drawing.Design;

using ElreVio.Visualization.Helper;

using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Elements.ElementProperties;

[Serializable]
internal  sealed class PropertyDateTime : BasePropertyElement
{
    /// <summary>
    /// Starts at DefaultDateTime in the name constructor. It is never null because DateTime is a
    /// struct.
    /// </summary>
    private DateTime _dateTime;

    private bool _displayDate;

    private const string DefaultDisplayFormat = "HH:mm:ss";

    /// <summary>
    /// Reference point for IsValueDefault. A _dateTime equal to this counts as unchanged.
    /// </summary>
    private static readonly DateTime DefaultDateTime = new DateTime(2000,1,1);

    /// <summary>
    /// Initialized at declaration, so every constructor path starts with "HH:mm:ss" until it
    /// overwrites the field.
    /// </summary>
    private string _displayFormat = DefaultDisplayFormat;

    [Editor(typeof(PropertyDateTimeEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(PropertyDateTimeConverter))]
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

    /// <summary>
    /// Because IsValueDefault ignores _value, changing only Value still reports default while the
    /// other three fields are unchanged.
    /// </summary>
    private bool ShouldSerializeValue() => !IsValueDefault();

    [Browsable(false)]
    public DateTime DateTime
    {
        get { return _dateTime; }
        set
        {
            if (Equals(_dateTime, value))
                return;
            _dateTime = value;
        }
    }

    [Browsable(false)]
    public string DisplayFormat
    {
        get { return _displayFormat; }
        set
        {
            if (Equals(_displayFormat, value))
                return;
            _displayFormat = value;
        }
    }

    [Browsable(false)]
    public bool DisplayDate
    {
        get { return _displayDate; }
        set { _displayDate = value; }
    }

    public PropertyDateTime(string name,VariableType typeProperty) : base(name,typeProperty)
    {
        _dateTime = DefaultDateTime;
    }

    public PropertyDateTime(BasePropertyElement other) : base(other)
    {
        // The cast throws InvalidCastException if other is not a PropertyDateTime.
        PropertyDateTime propertyDateTime = (PropertyDateTime)other;
        _dateTime = propertyDateTime._dateTime;
        _displayFormat = propertyDateTime._displayFormat;
        _displayDate = propertyDateTime._displayDate;
    }

    public PropertyDateTime(PropertyDateTimeSnapshot snapshot) : base(snapshot.ElementPropertySnapshot)
    {
        // A Guid is passed to FromVariableUId. Any other value is stored as is.
        _value = snapshot.Value is Guid variableUId ? FromVariableUId(variableUId) : snapshot.Value;
        _dateTime = snapshot.DateTime;
        _displayFormat = snapshot.DisplayFormat;
        _displayDate = snapshot.DisplayDate;
    }

    public override BaseElementPropertySnapshot CreateSnapshot() =>
        new PropertyDateTimeSnapshot(
            CreatElementPropertySnapshot(),
            _value,
            _dateTime,
            _displayFormat,
            _displayDate
            );

    /// <summary>
    /// Example: 2000-01-01, DisplayDate false and "HH:mm:ss" is the default. Changing the format to
    /// "HH:mm" makes it non-default.
    /// </summary>
    protected override bool IsValueDefault()
        => Equals(_dateTime, DefaultDateTime) 
            && Equals(_displayDate, false)
            && Equals(_displayFormat, DefaultDisplayFormat);
}
