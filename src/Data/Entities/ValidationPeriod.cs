/*
 * Carries a discount validity period as data only: optional start and end dates, start and end
 * times kept as text, a validity period string and one flag per weekday.
 */
namespace BRARATIA.App.Data.Entities;

/// <summary>
/// When a discount is valid: a date range, a time window and the weekdays.
/// </summary>
public class ValidationPeriod : ISyncEntity
{
    public string ValidationPeriodId { get; set; } = string.Empty;

    public string Description { get; set; } = string.Empty;

    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    /// <summary>
    /// The times are strings, not TimeSpan values, so parsing and comparing them happens wherever a
    /// period is read.
    /// </summary>
    public string StartTime { get; set; } = string.Empty;

    public string EndTime { get; set; } = string.Empty;

    public string ValidityPeriod { get; set; } = string.Empty;

    public bool Monday { get; set; }

    public bool Tuesday { get; set; }

    public bool Wednesday { get; set; }

    public bool Thursday { get; set; }

    public bool Friday { get; set; }

    public bool Saturday { get; set; }

    public bool Sunday { get; set; }

    public Guid? SystemId { get; set; }

    public DateTime SystemModifiedAt { get; set; }
}
