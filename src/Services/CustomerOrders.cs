/*
 * Defines the till's customer-order status words, tests for them, and a mapping from Business
 * Central sales-order statuses to the till's fulfilment statuses. It also holds the cashier-facing
 * message templates for refused ship, invoice and change actions. ForUnsyncedOrder picks between
 * two of those templates from an order's stored status. OrderReceiptStatus carries one unsynced
 * order's row for the orders list.
 */
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>The sales order lifecycle.</summary>
public static class CustomerOrderStatuses
{
    public const string Pending = "PENDING";
    public const string Error = "ERROR";
    /// <summary>
    /// The stored value contains a space, so it must be compared as the exact string.
    /// </summary>
    public const string NeedsAttention = "NEEDS ATTENTION";
    public const string Cancelled = "CANCELLED";
    /// <summary>
    /// Lists the same three statuses that IsUnsynced matches, for code that needs a collection.
    /// IsUnsynced compares exactly, without trimming and with case respected.
    /// </summary>
    public static readonly string[] Unsynced = { Pending, Error, NeedsAttention };

    /// <summary>True for an order the posting engine hasn't created in Business Central yet.</summary>
    public static bool IsUnsynced(string status) => status is Pending or Error or NeedsAttention;

    /// <summary>True for a cancelled order.</summary>
    public static bool IsCancelled(string status)
        => string.Equals((status ?? string.Empty).Trim(), Cancelled, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// IsAccepted and FromBusinessCentral compare against this value after trimming and ignoring
    /// case.
    /// </summary>
    public const string Accepted = "ACCEPTED";

    /// <summary>True for an accepted order.</summary>
    public static bool IsAccepted(string status)
        => string.Equals((status ?? string.Empty).Trim(), Accepted, StringComparison.OrdinalIgnoreCase);

    /// <summary>Maps a Business Central sales order status onto the till's fulfilment status.</summary>
    public static string FromBusinessCentral(string bcStatus)
    {
        // Input is trimmed and compared case-insensitively, so " cancelled " maps to CANCELLED. A
        // null input is treated as empty.
        if (IsCancelled(bcStatus))
        {
            return Cancelled;
        }
        // Reached only when the status is not cancelled. For example, "accepted" returns ACCEPTED.
        if (IsAccepted(bcStatus))
        {
            return Accepted;
        }
        // "Packed" and "Shipped" both become SHIPPED, in any case and with surrounding spaces
        // ignored. Every other value, including null, empty or "Released", falls through to OPEN.
        return string.Equals((bcStatus ?? string.Empty).Trim(), "Packed", StringComparison.OrdinalIgnoreCase)
               || string.Equals((bcStatus ?? string.Empty).Trim(), "SHIPPED", StringComparison.OrdinalIgnoreCase)
            ? "SHIPPED" : "OPEN";
    }

    /// <summary>True when the order's lines are fully invoiced.</summary>
    public static bool IsFullyInvoiced(CustomerOrderHeader header)
        => CustomerOrderStateCalculator.IsFullyInvoiced(header.Lines);
}

/// <summary>One plain-English reason a customer order can't take a ship/invoice action.</summary>
public static class CustomerOrderReasons
{
    /// <summary>
    /// {0} is the order's sales order number.
    /// </summary>
    public const string NotYetInBusinessCentral = "Order {0} is not in Business Central yet. Shipping, invoicing, payments and changes become available once it has synced.";
    /// <summary>
    /// The arguments are the taken deposit percent, the minimum percent and the store. The format
    /// 0.## keeps up to two decimals, so 12.5 shows as "12.5" and 10 as "10".
    /// </summary>
    public const string LayawayDepositBelowMinimum = "The layaway deposit of {0:0.##}% is below the {1:0.##}% minimum for store {2}. Take at least the minimum deposit.";
    /// <summary>
    /// Takes the same three arguments as the layaway message, but is used for a customer order
    /// deposit.
    /// </summary>
    public const string OrderDepositBelowMinimum = "The customer order deposit of {0:0.##}% is below the {1:0.##}% minimum for store {2}. Take at least the minimum deposit.";
    public const string FullyInvoiced = "Order {0} is already fully shipped and invoiced, so it can no longer be changed, shipped or invoiced.";
    public const string DepositSettlingNotConfigured = "Deposit Settling Template/Batch is not configured for store {0}.";
    public const string InvoiceSettlingNotAssigned = "Invoice Settling Template/Batch is not assigned on the Store card for store {0}.";
    /// <summary>
    /// QuantityPrecision.Refuse fills this with the item number, the effective precision formatted
    /// invariantly, and the unit code.
    /// </summary>
    public const string QuantityNotMultipleOfPrecision = "Quantity for item {0} must be a multiple of {1} (unit {2}).";
    public const string PostingInBusinessCentral = "Order {0} has a shipment or invoice posting in Business Central. Wait until it finishes before shipping, invoicing or changing the order.";
    public const string OrderNoSeriesMissing = "Store {0} has no Order Number Series. Enter it on the store card before customer orders and layaways can be created.";
    public const string ShipShipmentMethodMissing = "Store {0} has no Ship Shipment Method. Enter it on the store card before customer orders and layaways can be created.";
    public const string PickupShipmentMethodMissing = "Store {0} has no Pickup Shipment Method. Enter it on the store card before customer orders and layaways can be created.";
    /// <summary>
    /// {0} is the store code in this and the other store-setup messages.
    /// </summary>
    public const string StoreSetupUnavailable = "The customer order setup of store {0} could not be read on this till. Sync the store settings, then try again.";
    public const string CustomerRequired = "Customer is required to create a customer order";
    public const string PaymentMethodRequired = "Choose a payment method.";
    public const string OrderPartiallyShippedReadOnly = "Order {0} has already been partially shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment.";
    public const string OrderPartiallyInvoicedReadOnly = "Order {0} has already been partially invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment.";
    public const string OrderShippedReadOnly = "Order {0} has already been shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment.";
    public const string OrderInvoicedReadOnly = "Order {0} has already been invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment.";
    /// <summary>
    /// The wording is identical to OrderShippedReadOnly, so a packed order reads as shipped to the
    /// cashier.
    /// </summary>
    public const string OrderPackedReadOnly = "Order {0} has already been shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment.";
    public const string OrderNeedsALine = "Order {0} must keep at least one line. To stop the order, cancel it instead.";
    /// <summary>
    /// Only {0}, the order number, is substituted here and in ChangeSaved.
    /// </summary>
    public const string ChangeWaitingInBusinessCentral = "A change to order {0} is waiting to be applied in Business Central. Wait until it is applied, then try again.";
    public const string ChangeSaved = "The changes to order {0} are saved and will be applied in Business Central by the sales posting job.";

    /// <summary>Business Central didn't create the receipt: FulfillmentStatus holds its verdict word and StatusReason
    /// its explanation of why.</summary>
    public const string RefusedByBusinessCentral = "Order {0} could not be created in Business Central ({1}). {2} Correct the receipt in Business Central; the order cannot be changed on this till until then.";

    /// <summary>
    /// The match is an exact comparison on FulfillmentStatus. Only PENDING gives the not-yet-synced
    /// message. Any other value, such as ERROR or NEEDS ATTENTION, gives the refusal message with
    /// that status word as {1} and StatusReason as {2}. A null StatusReason becomes empty, which
    /// leaves just the surrounding sentences.
    /// </summary>
    public static string ForUnsyncedOrder(CustomerOrderHeader header) => header.FulfillmentStatus switch
    {
        CustomerOrderStatuses.Pending => string.Format(NotYetInBusinessCentral, header.SalesOrderNo),
        _ => string.Format(RefusedByBusinessCentral, header.SalesOrderNo, header.FulfillmentStatus, header.StatusReason ?? string.Empty),
    };
}

/// <summary>One unsynced order's state, as the orders list shows it.</summary>
public sealed record OrderReceiptStatus(string PosReceiptNo, string SalesOrderNo, string ProcessingStatus, string LastError);
