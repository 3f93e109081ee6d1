using System.Text.Json;

namespace BRARATIA.App.Services;

/// <summary>The till's actions against an order's quantities in Business Central.</summary>
public static class FulfillmentActions
{
    /// <summary>
    /// The values are compared exactly and case-sensitively by Ships and Invoices, so a caller must
    /// pass one of these three strings; any other action ships and invoices nothing.
    /// </summary>
    public const string Shipment = "Shipment";
    public const string Invoice = "Invoice";
    public const string ShipAndInvoice = "Ship and Invoice";

    public static bool Ships(string action) => action is Shipment or ShipAndInvoice;

    public static bool Invoices(string action) => action is Invoice or ShipAndInvoice;

    /// <summary>Reads the request's lines; a request that is not an array yields no lines.</summary>
    public static List<FulfillmentRequestLine> Parse(string linesJson)
    {
        var lines = new List<FulfillmentRequestLine>();
        // Malformed JSON throws here rather than yielding an empty list; only a well-formed
        // non-array root is treated as no lines.
        using var document = JsonDocument.Parse(linesJson);
        if (document.RootElement.ValueKind != JsonValueKind.Array)
        {
            return lines;
        }

        foreach (var element in document.RootElement.EnumerateArray())
        {
            // A missing or non-numeric lineNo becomes 0 and a missing quantity becomes 0, so a
            // partial entry still produces a line instead of being dropped.
            var no = element.TryGetProperty("lineNo", out var no0) && no0.ValueKind == JsonValueKind.Number
                ? no0.GetInt32() : 0;
            var ship = element.TryGetProperty("qtyToShip", out var ship0) && ship0.ValueKind == JsonValueKind.Number
                ? ship0.GetDecimal() : 0m;
            var invoice = element.TryGetProperty("qtyToInvoice", out var invoice0) && invoice0.ValueKind == JsonValueKind.Number
                ? invoice0.GetDecimal() : 0m;
            lines.Add(new FulfillmentRequestLine(no, ship, invoice));
        }
        return lines;
    }

    /// <summary>Applies the local movements: +1 for an accepted action, -1 for a failed one (undoes it).</summary>
    public static void ApplyPending(BRARATIA.App.Data.Entities.CustomerOrderLine line, string action, FulfillmentRequestLine request, int direction)
    {
        if (Ships(action))
        {
            // Clamped at zero so undoing more than is pending leaves 0, never a negative pending
            // quantity.
            line.QtyShipPending = Math.Max(0, line.QtyShipPending + (direction * request.QtyToShip));
        }
        if (Invoices(action))
        {
            line.QtyInvoicePending = Math.Max(0, line.QtyInvoicePending + (direction * request.QtyToInvoice));
        }
        // Stamped even when the action neither ships nor invoices.
        line.SystemModifiedAt = DateTime.UtcNow;
    }
}

/// <summary>One order line's entry in an action's quantity request.</summary>
public sealed record FulfillmentRequestLine(int LineNo, decimal QtyToShip, decimal QtyToInvoice);
