namespace BRARATIA.App.Services;

/// <summary>
/// Maps a receipt date/time format selection (the stored names stay
/// ReceiptDateFormat / ReceiptTimeFormat) to a .NET format string.
/// </summary>
public static class ReceiptFormatMapper
{
    /// <summary>
    /// An unknown or missing selection falls back to the short day-first date, the same as
    /// "ShortDate".
    /// </summary>
    public static string GetDateFormat(string format) => format switch
    {
        "ShortDate" => "dd/MM/yyyy",
        "ShortDateWithMonthText" => "dd-MMM-yyyy",
        "LongDate" => "dddd, d MMMM yyyy",
        "LongDateWithoutWeekday" => "d MMMM yyyy",
        _ => "dd/MM/yyyy",
    };

    /// <summary>
    /// An unknown selection falls back to the 12-hour short time, the same as "ShortTime12Hour".
    /// </summary>
    public static string GetTimeFormat(string format) => format switch
    {
        "ShortTime12Hour" => "h:mm tt",
        "ShortTime24Hour" => "HH:mm",
        "LongTime12Hour" => "h:mm:ss tt",
        "LongTime24Hour" => "HH:mm:ss",
        _ => "h:mm tt",
    };
}
