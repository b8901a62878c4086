namespace ElreVio.LibraryGraphDisplay.Enums
{
    /// <summary>
    /// What a date and time control shows of its value.
    /// </summary>
    public enum DateTimeExtendedStyle
    {
        DayMonth,
        DayMonthYear,
        MonthYear,
        HourMinute,
        HourMinuteSecond,
        MinuteSecond,
        DayMonthYearHourMinuteSecond,
    }

    public static class DateTimeExtendedStyleExtensions
    {
        /// <summary>
        /// The format of the style's date part (empty for a time only).
        /// </summary>
        public static string ToDateFormat(this DateTimeExtendedStyle style) => style switch
        {
            DateTimeExtendedStyle.DayMonth => "dd.MM",
            DateTimeExtendedStyle.MonthYear => "MM.yyyy",
            DateTimeExtendedStyle.DayMonthYear => "dd.MM.yyyy",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => "dd.MM.yyyy",
            _ => string.Empty,
        };

        /// <summary>
        /// The format of the whole value as the style shows it.
        /// </summary>
        public static string ToTimeFormat(this DateTimeExtendedStyle style) => style switch
        {
            DateTimeExtendedStyle.HourMinute => "HH:mm",
            DateTimeExtendedStyle.HourMinuteSecond => "HH:mm:ss",
            DateTimeExtendedStyle.MinuteSecond => "mm:ss",
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond => "dd.MM.yyyy HH:mm:ss",
            _ => style.ToDateFormat(),
        };
    }
}
