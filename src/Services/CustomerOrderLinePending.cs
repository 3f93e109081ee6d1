using System.Text.Json;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Qty actually shipped/invoiced (from fetchOrder) is split into what is already posted to
/// Sales (qtyShipped/qtyInvoiced) and what is still held in open System Sales Invoices (qtyShipPending/
/// qtyInvoicePending). PENDING is not posted yet — do not add it to QtyToShip/QtyToInvoice remaining.
/// </summary>
public static class CustomerOrderLinePending
{
    public const string QtyShipPendingKey = "qtyShipPending";
    public const string QtyInvoicePendingKey = "qtyInvoicePending";

    /// <summary>
    /// A missing or non-numeric value gives null, meaning "not reported". That is distinct from
    /// zero.
    /// </summary>
    public static decimal? Read(JsonElement line, string key)
        => line.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.Number
            ? v.GetDecimal()
            : null;

    /// <summary>Absorbs a newly-returned posted qty into the prior tally before overwriting it.</summary>
    public static void ApplyPosted(
        CustomerOrderLine line,
        decimal qtyShipped,
        decimal qtyInvoiced,
        decimal? shipPending,
        decimal? invoicePending)
    {
        // Deltas are the newly posted quantity and never go negative. For example, with old
        // QtyShipped 3 and new 5, shipDelta is 2.
        decimal shipDelta = Math.Max(0, qtyShipped - line.QtyShipped);
        decimal invDelta = Math.Max(0, qtyInvoiced - line.QtyInvoiced);
        line.QtyShipped = qtyShipped;
        line.QtyInvoiced = qtyInvoiced;
        // A reported pending value is used as given. Otherwise the newly posted quantity is taken
        // out of the old pending quantity: old pending 4 with shipDelta 2 gives 2. The result is
        // clamped at zero.
        line.QtyShipPending = Math.Max(0, shipPending ?? line.QtyShipPending - shipDelta);
        line.QtyInvoicePending = Math.Max(0, invoicePending ?? line.QtyInvoicePending - invDelta);
    }

    /// <summary>
    /// A missing or non-numeric shipped or invoiced quantity counts as 0.
    /// </summary>
    public static void ApplyLine(CustomerOrderLine line, JsonElement elem)
    {
        decimal posted = elem.TryGetProperty("qtyShipped", out var v) && v.ValueKind == JsonValueKind.Number
            ? v.GetDecimal()
            : 0;
        decimal invoiced = elem.TryGetProperty("qtyInvoiced", out var iv) && iv.ValueKind == JsonValueKind.Number
            ? iv.GetDecimal()
            : 0;
        ApplyPosted(line, posted, invoiced, Read(elem, QtyShipPendingKey), Read(elem, QtyInvoicePendingKey));
    }

    /// <summary>
    /// Sets the line as fully shipped and invoiced at its full Quantity, with nothing left to ship
    /// or pending.
    /// </summary>
    public static void MarkCompleted(CustomerOrderLine line)
    {
        line.QtyShipped = line.Quantity;
        line.QtyInvoiced = line.Quantity;
        line.QtyToShip = 0;
        line.QtyToInvoice = 0;
        line.QtyShipPending = 0;
        line.QtyInvoicePending = 0;
        line.SystemModifiedAt = DateTime.UtcNow;
    }
}
