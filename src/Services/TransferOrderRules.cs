using System;
using System.Collections.Generic;
using System.Linq;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>
/// Pure line-arithmetic rules for transfer orders. Kept dependency-free so the
/// formulas can be unit-tested without a database.
/// </summary>
public static class TransferOrderRules
{
    // Transfer order line status values.
    public const string Open = "Open";
    public const string Released = "Released";
    public const string Finished = "Finished";

    /// <summary>
    /// Seeds a new line: nothing shipped or received yet, status Open, and the
    /// derived quantities recalculated.
    /// </summary>
    public static void InitLine(TransferOrderLine line, decimal quantity, bool directTransfer)
    {
        line.Quantity = quantity;
        line.QuantityShipped = 0;
        line.QuantityReceived = 0;
        line.Status = Open;
        Recalculate(line, directTransfer);
    }

    /// <summary>
    /// Applies a shipment. Status becomes Released on any quantity, even zero.
    /// </summary>
    public static void ApplyShipment(TransferOrderLine line, decimal qty, bool directTransfer)
    {
        line.QuantityShipped += qty;
        // Released is set even for a zero shipment, and no rule here ever sets Finished.
        line.Status = Released;
        Recalculate(line, directTransfer);
    }

    /// <summary>
    /// Applies a receipt. Deliberately does NOT touch <c>Status</c>; see
    /// <see cref="IsFullyShipped"/>.
    /// </summary>
    public static void ApplyReceipt(TransferOrderLine line, decimal qty, bool directTransfer)
    {
        // Status stays as it is, so a receipt never changes Open or Released.
        line.QuantityReceived += qty;
        Recalculate(line, directTransfer);
    }

    /// <summary>
    /// Outstanding quantity is <c>Quantity - Quantity Shipped</c>, and Qty. to Ship
    /// defaults to it. Qty. to Receive equals Qty. to Ship for a direct transfer,
    /// otherwise the quantity in transit.
    /// </summary>
    public static void Recalculate(TransferOrderLine line, bool directTransfer)
    {
        // For example, Quantity 10 with 4 shipped gives Outstanding 6 and Qty. to Ship 6. For a
        // direct transfer Qty. to Receive is also 6. Otherwise it is 4 minus what has been
        // received.
        line.OutstandingQuantity = line.Quantity - line.QuantityShipped;
        line.QtyToShip = line.OutstandingQuantity;
        // Non-direct transfers can only receive what has physically shipped, so this takes the
        // in-transit figure rather than the outstanding one.
        line.QtyToReceive = directTransfer ? line.QtyToShip : QtyInTransit(line);
    }

    /// <summary>What the destination could still receive: shipped but not yet received.</summary>
    public static decimal QtyInTransit(TransferOrderLine line)
        => line.QuantityShipped - line.QuantityReceived;

    /// <summary>
    /// Qty. to Ship may not exceed <c>Quantity - Quantity Shipped</c>.
    /// </summary>
    public static string? ShipGuard(TransferOrderLine line, decimal qty)
        => qty > line.OutstandingQuantity
            ? $"Qty. to Ship {qty} exceeds Outstanding Quantity {line.OutstandingQuantity} on Transfer Line {line.LineNo}."
            : null;

    /// <summary>
    /// Qty. to Receive may not exceed the quantity in transit (taken as zero
    /// when negative).
    /// </summary>
    public static string? ReceiveGuard(TransferOrderLine line, decimal qty)
    {
        // A receipt above shipment makes in-transit negative. The clamp keeps the message from
        // showing a negative quantity, and any positive qty is still rejected.
        decimal inTransit = Math.Max(0, QtyInTransit(line));
        return qty > inTransit
            ? $"Qty. to Receive {qty} exceeds available quantity {inTransit} on Transfer Line {line.LineNo}."
            : null;
    }

    /// <summary>
    /// True when there is at least one line and every line is fully shipped.
    /// </summary>
    public static bool IsFullyShipped(IEnumerable<TransferOrderLine> lines)
    {
        // Materialised once, so a lazy sequence is enumerated a single time for both Count and
        // All.
        var list = lines.ToList();
        // An empty order is not counted as shipped, though All alone would return true for it.
        return list.Count > 0 && list.All(l => l.QuantityShipped >= l.Quantity);
    }
}
