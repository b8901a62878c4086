/*
 * Immutable record of a PropertyDateTime. It holds the base element snapshot, the raw value
 * (possibly a variable Guid), the date, the display format and the date-visibility flag, all of
 * which PropertyDateTime's snapshot constructor reads back.
 */
namespace ElreVio.Visualization.Elements.ElementProperties;

public sealed class PropertyDateTimeSnapshot : BaseElementPropertySnapshot
{
    public ElementPropertySnapshot ElementPropertySnapshot { get; }

    public object Value { get; }

    public DateTime DateTime { get; }

    public string DisplayFormat { get; }

    public bool DisplayDate { get; }



    public PropertyDateTimeSnapshot(
        ElementPropertySnapshot snapshot,
        object value,
        DateTime dateTime,
        string displayFormat,
        bool displayDate
        )
    {
        Value = value;
        DateTime = dateTime;
        DisplayFormat = displayFormat;
        DisplayDate = displayDate;
        ElementPropertySnapshot = snapshot;
    }
}
