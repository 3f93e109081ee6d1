namespace BRARATIA.App.Data.Entities;

/// <summary>
/// The reconciliation recorded when a shift ends, with its per method lines
/// (<see cref="ShiftReconciliationLine"/>).
/// </summary>
public class ShiftReconciliation
{
    /// <summary>
    /// Keyed by Guid so a reconciliation made offline needs no server number.
    /// </summary>
    public Guid Id { get; set; }

    public string StoreId { get; set; } = string.Empty;

    public string RegisterId { get; set; } = string.Empty;

    public string ShiftId { get; set; } = string.Empty;

    public int StaffId { get; set; }

    public string CashierName { get; set; } = string.Empty;

    /// <summary>
    /// Business date the reconciliation belongs to, not necessarily the calendar day
    /// of <see cref="ClosedDateTime"/>.
    /// </summary>
    public DateTime BusinessDate { get; set; }

    public DateTime ClosedDateTime { get; set; }

    /// <summary>
    /// The reconciliation status, kept as a plain string.
    /// </summary>
    public string Status { get; set; } = "Open";

    /// <summary>
    /// Sum of the lines' Variance; negative means short, positive means over.
    /// </summary>
    public decimal TotalVariance { get; set; }

    public List<ShiftReconciliationLine> Lines { get; set; } = [];
}

/// <summary>
/// Per method line of a <see cref="ShiftReconciliation"/>.
/// </summary>
public class ShiftReconciliationLine
{
    public Guid Id { get; set; }

    /// <summary>
    /// Foreign key to the owning ShiftReconciliation.
    /// </summary>
    public Guid ShiftReconciliationId { get; set; }

    public ShiftReconciliation ShiftReconciliation { get; set; } = null!;

    public string PaymentMethodCode { get; set; } = string.Empty;

    public decimal ExpectedAmount { get; set; }

    public decimal DeclaredAmount { get; set; }

    /// <summary>
    /// <see cref="DeclaredAmount"/> - <see cref="ExpectedAmount"/>.
    /// </summary>
    public decimal Variance { get; set; }

    /// <summary>
    /// True where the absolute Variance is within the configured over/short tolerance, e.g.
    /// variance -0.40 with tolerance 0.50.
    /// </summary>
    public bool WithinTolerance { get; set; }

    /// <summary>
    /// Reason code for a variance, required where the config makes it mandatory.
    /// </summary>
    public string? VarianceReasonCode { get; set; }

    public string? Comment { get; set; }
}
