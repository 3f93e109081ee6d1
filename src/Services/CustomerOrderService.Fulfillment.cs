/*
 * Runs fulfilment and payment sync for customer orders against BC and copies BC's reported state
 * back onto the local order tables. Ship, invoice and ship-and-invoice requests all go through
 * FulfilAsync. It runs a chain of refusal checks, records the fulfilment locally, posts it to BC,
 * and reverses the local record if the posting is refused or fails before BC accepts it. Queued
 * installment and invoice payments are drained oldest first by SendWaitingPaymentsAsync once their
 * shift is available in BC. The static Apply and Read helpers map BC JSON onto header and line
 * entities and leave saving to the caller.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace BRARATIA.App.Services;

public partial class CustomerOrderService : ICustomerOrderService
{
    /// <summary>
    /// Creates one installment payment entry and saves it at once. The header is read only to copy
    /// customer, store and staff onto the entry; when no header matches, those become empty strings
    /// and a null staff. Passing synced false produces WaitingForShift true and IsSynced false,
    /// which is exactly the pair SendWaitingPaymentsAsync selects.
    /// </summary>
    private async Task AddInstallmentEntryAsync(string orderNo, decimal amount, string shiftId, string drawerId, string paymentMethodCode, bool synced, CancellationToken ct)
    {
        var header = await _db.CustomerOrderHeaders.AsNoTracking()
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);

        _db.CustomerOrderPaymentEntries.Add(new CustomerOrderPaymentEntry
        {
            SalesOrderNo = orderNo,
            AccountNo = header?.CustomerNo ?? string.Empty,
            Amount = amount,
            PaymentMethodCode = paymentMethodCode ?? string.Empty,
            StoreId = header?.StoreId ?? string.Empty,
            StaffId = header?.StaffId,
            PaymentKind = "Installment",
            ShiftId = shiftId ?? string.Empty,
            DrawerId = drawerId ?? string.Empty,
            WaitingForShift = !synced,
            IsSynced = synced,
            PostingDateTime = DateTime.UtcNow,
            SystemModifiedAt = DateTime.UtcNow
        });
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Sends every queued payment whose shift BC can already take and returns how many BC accepted.
    /// Entries that are skipped or refused are not counted.
    /// </summary>
    public async Task<int> SendWaitingPaymentsAsync(CancellationToken ct = default)
    {
        // Only entries still waiting and not yet synced are sent, in posting order, so older
        // payments reach BC first.
        var waiting = await _db.CustomerOrderPaymentEntries
            .Where(p => p.WaitingForShift && !p.IsSynced)
            .OrderBy(p => p.PostingDateTime)
            .ToListAsync(ct);

        var sent = 0;
        foreach (var payment in waiting)
        {
            // When the shift lookup reports Waiting, the entry is left exactly as stored, so a
            // later call picks it up again.
            var bcShift = await BcShiftForAsync(payment.ShiftId, ct);
            if (bcShift.Waiting) continue;

            var companyId = await GetCompanyIdAsync();
            // Only the exact kind "Invoice Payment" goes to the invoice endpoint; any other kind,
            // including "Installment", is posted as an order installment. A null staff id is sent
            // as 0.
            var isInvoicePayment = payment.PaymentKind == "Invoice Payment";
            var res = isInvoicePayment
                ? await _apiClient.PostInvoicePaymentAsync(
                    companyId, payment.InvoiceNo, payment.Amount, payment.PaymentMethodCode,
                    payment.StoreId, payment.StaffId ?? 0, bcShift.Code, payment.DrawerId, ct)
                : await _apiClient.PostCustomerOrderInstallmentAsync(
                    companyId, payment.SalesOrderNo, payment.Amount, bcShift.Code, payment.DrawerId,
                    payment.PaymentMethodCode, ct);

            // Clear the waiting state even when BC refuses, so a payment BC
            // could not take does not wait forever.
            payment.WaitingForShift = false;
            payment.SystemModifiedAt = DateTime.UtcNow;

            var documentNo = isInvoicePayment ? payment.InvoiceNo : payment.SalesOrderNo;
            // Success needs both a success flag and a non-empty body; a success status with an
            // empty body is handled as a refusal.
            if (res.Success && !string.IsNullOrEmpty(res.Data))
            {
                payment.IsSynced = true;
                payment.SyncError = null;
                sent++;
                // The save cannot be cancelled, so once BC has accepted the payment its synced
                // flag is stored before the tracking call runs.
                await _db.SaveChangesAsync(CancellationToken.None);
                await TrackOrderPaymentAsync(res.Data, payment.PaymentKind, documentNo, payment.Amount, ct);
            }
            else
            {
                // A refused entry ends with WaitingForShift false and IsSynced false, so the query
                // above no longer selects it. Its readable error is kept on the entry and also
                // recorded as a refused staged operation.
                payment.SyncError = ReadableError(res.ErrorMessage, res.StatusCode,
                    isInvoicePayment ? InvoicePaymentFailedMessage : InstallmentFailedMessage);
                _logger.LogWarning("Queued {Kind} for {Document} was refused by Business Central: {Error}",
                    payment.PaymentKind, documentNo, res.ErrorMessage);
                await Sync.StagedOperations.RecordRefusedAsync(_db, "OrderPayment", payment.PaymentKind,
                    documentNo, payment.Amount, payment.SyncError, ct);
            }
            // Stores the refusal state; on the success path it also stores anything changed by the
            // tracking call.
            await _db.SaveChangesAsync(ct);
        }
        return sent;
    }

    /// <summary>
    /// Copies an order line as BC reports it.
    /// </summary>
    public static void ApplyBcLine(CustomerOrderLine line, JsonElement lineElem)
    {
        // Item number and description become empty when BC omits them, while unit of measure,
        // location and fulfilment method keep the local value. Every ReadDecimal field becomes 0
        // when absent or not a number, so a response without qtyToShip resets the line's quantity
        // to ship to 0.
        line.ItemNo = ReadString(lineElem, "itemNo") ?? string.Empty;
        line.Description = ReadString(lineElem, "description") ?? string.Empty;
        line.UnitOfMeasure = ReadString(lineElem, "unitOfMeasure") ?? line.UnitOfMeasure;
        line.LocationCode = ReadString(lineElem, "locationCode") ?? line.LocationCode;
        line.Quantity = ReadDecimal(lineElem, "quantity");
        line.UnitPrice = ReadDecimal(lineElem, "unitPrice");
        line.LineAmount = ReadDecimal(lineElem, "lineAmount");
        line.UnitPriceInclVat = OrderLineVat.Read(lineElem, "unitPriceInclVAT");
        line.LineAmountInclVat = OrderLineVat.Read(lineElem, "amountIncludingVAT");
        line.IsSystemLine = CustomerOrderKinds.ReadIsSystemLine(lineElem);
        line.QtyToShip = ReadDecimal(lineElem, "qtyToShip");
        line.QtyToInvoice = ReadDecimal(lineElem, "qtyToInvoice");
        line.PrepaidAmount = ReadDecimal(lineElem, "prepaidAmount");
        CustomerOrderLinePending.ApplyLine(line, lineElem);
        line.FulfillmentMethod = ReadString(lineElem, "fulfillmentMethod") ?? line.FulfillmentMethod;
        // A missing or non-string date clears the stored date to null.
        line.RequestedDeliveryDate = ReadString(lineElem, "requestedDeliveryDate");
        // Staff is only overwritten when BC sends a number. GetInt32 throws when that number does
        // not fit an int.
        if (lineElem.TryGetProperty("staffId", out var staffProp) &&
            staffProp.ValueKind == JsonValueKind.Number)
        {
            line.StaffId = staffProp.GetInt32();
        }
        line.SystemModifiedAt = DateTime.UtcNow;
    }

    /// <summary>
    /// Copies the pending-change marker from an order response onto the
    /// header. When the marker is absent, the stored marker is kept.
    /// </summary>
    public static void ApplyBcChangeState(CustomerOrderHeader header, JsonElement order)
    {
        // Only a JSON true or false changes ChangePending; a missing key or any other token leaves
        // it unchanged. A string error that is blank or whitespace clears ChangeError to null. A
        // missing or non-string value leaves the stored error as it is.
        if (order.TryGetProperty(ChangePendingKey, out var pending) &&
            pending.ValueKind is JsonValueKind.True or JsonValueKind.False)
        {
            header.ChangePending = pending.GetBoolean();
        }
        if (order.TryGetProperty(ChangeErrorKey, out var changeError) &&
            changeError.ValueKind == JsonValueKind.String)
        {
            header.ChangeError = string.IsNullOrWhiteSpace(changeError.GetString())
                ? null
                : changeError.GetString();
        }
    }

    /// <summary>
    /// Drops local lines that BC no longer reports.
    /// </summary>
    private void RemoveLinesNotInBc(CustomerOrderHeader header, JsonElement linesArray)
    {
        // Entries without a numeric lineNo map to 0 and are filtered out, so a local line numbered
        // 0 or below is always removed. Example: BC reports 10000 and 20000 while local lines are
        // 10000, 20000 and 30000, so only 30000 is dropped.
        var bcLineNos = linesArray.EnumerateArray()
            .Select(lineElem => lineElem.TryGetProperty("lineNo", out var ln) &&
                                ln.ValueKind == JsonValueKind.Number
                ? ln.GetInt32()
                : 0)
            .Where(no => no > 0)
            .ToHashSet();

        // ToList takes a snapshot so lines can be removed from the collection being filtered.
        foreach (var line in header.Lines.Where(l => !bcLineNos.Contains(l.LineNo)).ToList())
        {
            // The line is removed from both the navigation collection and the set so EF deletes
            // the row. Nothing is saved here.
            header.Lines.Remove(line);
            _db.CustomerOrderLines.Remove(line);
        }
    }

    /// <summary>
    /// Returns null for a missing key, a non-string value, or a JSON null.
    /// </summary>
    private static string? ReadString(JsonElement elem, string key) =>
        elem.TryGetProperty(key, out var p) && p.ValueKind == JsonValueKind.String
            ? p.GetString()
            : null;

    /// <summary>
    /// Returns 0 for a missing key or any non-number token.
    /// </summary>
    private static decimal ReadDecimal(JsonElement elem, string key) =>
        elem.TryGetProperty(key, out var p) && p.ValueKind == JsonValueKind.Number
            ? p.GetDecimal()
            : 0m;

    /// <summary>
    /// Formats an amount with the company currency code from the local settings.
    /// </summary>
    private async Task<string> CompanyMoneyAsync(decimal amount) =>
        MoneyText.WithCode(await _localSettings.GetAsync("bc.companyCurrencyCode"), amount);

    /// <summary>
    /// True when BC reports the order as completed.
    /// </summary>
    public static bool IsCompletedOrderResult(JsonElement result) =>
        result.ValueKind == JsonValueKind.Object &&
        result.TryGetProperty(OrderCompletedKey, out var flag) &&
        flag.ValueKind == JsonValueKind.True;

    /// <summary>
    /// Locks the header against editing and lets each line mark itself completed. No save happens
    /// here.
    /// </summary>
    private static void MarkCompleted(CustomerOrderHeader header)
    {
        header.CanEdit = false;
        header.SystemModifiedAt = DateTime.UtcNow;
        foreach (var line in header.Lines)
        {
            CustomerOrderLinePending.MarkCompleted(line);
        }
    }

    /// <summary>
    /// An unknown order number is a silent no-op; otherwise the header and its lines are loaded,
    /// marked completed and saved.
    /// </summary>
    private async Task MarkOrderCompletedLocallyAsync(string orderNo, CancellationToken ct)
    {
        var header = await _db.CustomerOrderHeaders.Include(h => h.Lines)
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
        if (header == null)
        {
            return;
        }
        MarkCompleted(header);
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// The payment method BC holds for the order; when BC holds none, the
    /// current value is kept.
    /// </summary>
    public static string? OrderPaymentMethod(JsonElement order, string? current)
    {
        // A blank or whitespace method from BC counts as none, so the caller's current value is
        // returned.
        return order.TryGetProperty(PaymentMethodCodeKey, out var p) &&
               p.ValueKind == JsonValueKind.String && !string.IsNullOrWhiteSpace(p.GetString())
            ? p.GetString()
            : current;
    }

    /// <summary>
    /// The order JSON with the local payment method filled in as a fallback.
    /// BC wins whenever it already holds a method.
    /// </summary>
    public static string WithPaymentMethod(string orderJson, string? localPaymentMethod)
    {
        // With no local method there is nothing to fill in, and the input text is returned
        // untouched.
        if (string.IsNullOrWhiteSpace(localPaymentMethod)) return orderJson;

        // JSON whose root is not an object is returned unchanged. Text that is not valid JSON is
        // not caught here.
        if (JsonNode.Parse(orderJson) is not JsonObject node) return orderJson;

        // An existing value counts only when it is a non-blank string. A null, number or empty
        // string is overwritten; for example, an empty method with local "CASH" becomes "CASH".
        var existing = node[PaymentMethodCodeKey]?.GetValueKind() == JsonValueKind.String
            ? node[PaymentMethodCodeKey]!.GetValue<string?>()
            : null;
        if (!string.IsNullOrWhiteSpace(existing)) return orderJson;

        node[PaymentMethodCodeKey] = localPaymentMethod;
        // The object is re-serialized, so the returned text can differ in formatting from the
        // input even where values match.
        return node.ToJsonString();
    }

    /// <summary>
    /// Picks a readable message out of a BC error. The JSON payload may be
    /// embedded in the error text after a prefix, so it is isolated and
    /// unpacked. When no message can be read, the fallback is returned
    /// instead of raw BC output.
    /// </summary>
    public static string ReadableError(string? errorMessage, int? statusCode, string fallback)
    {
        if (string.IsNullOrWhiteSpace(errorMessage)) return fallback;
        // Everything before the first brace is cut off. For example, "400 Bad Request: {...}"
        // keeps only the "{...}" part, while text without a brace is passed on whole.
        var json = errorMessage.IndexOf('{') is var brace and >= 0
            ? errorMessage[brace..]
            : errorMessage;
        var text = BcApiClient.ExtractBcErrorMessage(json, statusCode);
        if (!string.IsNullOrWhiteSpace(text)) return text;
        return fallback;
    }

    /// <summary>
    /// Ships the given lines through the shared fulfilment flow, with shipment-specific messages.
    /// </summary>
    public Task<string> ShipOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default)
    {
        return FulfilAsync(orderNo, linesJson, "Shipment",
            companyId => _apiClient.ShipCustomerOrderLinesAsync(companyId, orderNo, linesJson, ct),
            "Failed to record shipment in Retail Transactions.",
            "Shipment recorded successfully in Retail Transactions.", ct);
    }

    /// <summary>
    /// Every fulfilment is checked, recorded locally, and only then handed
    /// to BC for the posting. A refused posting undoes the local record.
    /// </summary>
    private async Task<string> FulfilAsync(string orderNo, string linesJson, string action,
        Func<string, Task<BcApiResult<string>>> post,
        string failedMessage, string recordedMessage, CancellationToken ct)
    {
        // applied records whether the local fulfilment was written and posted whether BC accepted
        // it. The catch block uses both to decide whether to undo the local record and whether to
        // report success.
        string? shortStock = null;
        var applied = false;
        var posted = false;
        var msg = recordedMessage;
        var salesOrderNo = orderNo;
        try
        {
            // Each check returns a ready JSON refusal or null. The first refusal is returned as it
            // stands, before anything is recorded or sent.
            var offline = await RefuseUnsyncedOrderAsync(orderNo, ct);
            if (offline != null)
            {
                return offline;
            }

            var pending = await RefusePendingPostingAsync(orderNo, ct);
            if (pending != null)
            {
                return pending;
            }

            var pendingChange = await RefusePendingChangeAsync(orderNo, ct);
            if (pendingChange != null)
            {
                return pendingChange;
            }

            var completed = await RefuseCompletedOrderAsync(orderNo, ct);
            if (completed != null)
            {
                return completed;
            }

            // The request is parsed once here and reused by the precision check, the local record
            // and its reversal.
            var requested = FulfillmentActions.Parse(linesJson);

            var precision = await RefuseFulfillmentPrecisionAsync(orderNo, action, requested, ct);
            if (precision != null)
            {
                return precision;
            }

            // A shipment that is short of stock stops here, before anything
            // is recorded. An invoice is not checked.
            if (FulfillmentActions.Ships(action))
            {
                shortStock = await RefuseShortShipmentAsync(orderNo, linesJson, ct);
                if (shortStock != null)
                {
                    return shortStock;
                }
            }

            // The sign selects direction: +1 records the fulfilment, and the same call with -1
            // reverses it.
            applied = await RecordLocalFulfillmentAsync(orderNo, action, requested, +1, ct);

            var companyId = await GetCompanyIdAsync();
            // The delegate captures the caller's lines JSON and token, so only the company id is
            // passed in.
            var res = await post(companyId);

            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                // The reversal runs only when a record was actually written, so a refused posting
                // does not subtract quantities that were never added.
                if (applied)
                {
                    await RecordLocalFulfillmentAsync(orderNo, action, requested, -1, ct);
                }
                var friendly = ReadableError(res.ErrorMessage, res.StatusCode, failedMessage);
                _logger.LogWarning("{Action} for order {OrderNo} error: {Error}", action, orderNo, friendly);
                return JsonSerializer.Serialize(new { success = false, message = friendly }, JsonOptions);
            }

            // Set before the response is read, so a later exception still reports success and
            // never undoes a posting BC has accepted.
            posted = true;
            try
            {
                // BC's message and order number replace the defaults when they are strings.
                // Returned lines are copied onto the local lines before the order is reloaded.
                using var doc = JsonDocument.Parse(res.Data);
                var root = doc.RootElement;
                if (root.TryGetProperty("message", out var m) && m.ValueKind == JsonValueKind.String)
                    msg = m.GetString() ?? recordedMessage;
                if (root.TryGetProperty("salesOrderNo", out var n) && n.ValueKind == JsonValueKind.String)
                    salesOrderNo = n.GetString() ?? orderNo;
                if (root.TryGetProperty("lines", out var linesProp) && linesProp.ValueKind == JsonValueKind.Array)
                    await ApplyBcLinesAsync(orderNo, linesProp, ct);
            }
            catch (JsonException)
            {
                // Non-JSON body with a success status: keep the default message.
            }

            // Return the order state so the UI can react immediately.
            var order = await _db.CustomerOrderHeaders.AsNoTracking()
                .Include(h => h.Lines)
                .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
            // The status is derived from the order as stored after the update; it is null when the
            // order cannot be found.
            var status = order == null
                ? null
                : (await CustomerOrderStateCalculator.DeriveAsync(_db, order, ct)).Status;

            return JsonSerializer.Serialize(
                new { success = true, salesOrderNo, status, offline = true, message = msg },
                JsonOptions);
        }
        catch (Exception ex)
        {
            // The undo reparses the request and uses a token that cannot be cancelled. A failed
            // undo is logged but does not hide the original exception.
            if (applied && !posted)
            {
                try
                {
                    await RecordLocalFulfillmentAsync(orderNo, action, FulfillmentActions.Parse(linesJson),
                        -1, CancellationToken.None);
                }
                catch (Exception undoEx)
                {
                    _logger.LogWarning(undoEx, "Could not undo the pending {Action} on order {OrderNo}", action, orderNo);
                }
            }
            _logger.LogError(ex, "{Action} for order {OrderNo} exception", action, orderNo);
            // BC already took the posting, so success is still reported, with an unknown status.
            if (posted)
            {
                return JsonSerializer.Serialize(
                    new { success = true, salesOrderNo, status = (string?)null, offline = true, message = msg },
                    JsonOptions);
            }
            // Before BC accepted anything, the exception's own message goes back to the caller.
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Copies BC's reported lines onto the local lines of an order.
    /// </summary>
    private async Task ApplyBcLinesAsync(string orderNo, JsonElement bcLines, CancellationToken ct)
    {
        // BC lines are matched to local lines by number. Unmatched BC lines are skipped and no
        // line is added or removed here. The header timestamp is updated and saved even when
        // nothing matched.
        var header = await _db.CustomerOrderHeaders.Include(h => h.Lines)
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
        if (header == null) return;

        foreach (var bcLine in bcLines.EnumerateArray())
        {
            var lineNo = bcLine.TryGetProperty("lineNo", out var ln) && ln.ValueKind == JsonValueKind.Number
                ? ln.GetInt32()
                : 0;
            var line = header.Lines.FirstOrDefault(l => l.LineNo == lineNo);
            if (line == null) continue;
            ApplyBcLine(line, bcLine);
        }
        header.SystemModifiedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// A sales order with a change still pending in BC cannot take a
    /// fulfilment; the operator waits for the change to be applied.
    /// </summary>
    private async Task<string?> RefusePendingChangeAsync(string orderNo, CancellationToken ct)
    {
        // An order number with no stored header counts as having no pending change, so it is not
        // refused here.
        var pending = await _db.CustomerOrderHeaders.AsNoTracking()
            .AnyAsync(h => h.SalesOrderNo == orderNo && h.ChangePending, ct);
        if (!pending) return null;
        var message = $"A change to order {orderNo} is waiting to be applied in Business Central. " +
                      "Wait until it is applied, then try again.";
        return JsonSerializer.Serialize(new { success = false, message }, JsonOptions);
    }

    /// <summary>
    /// Refuses a posting whose quantity needs more decimals than the unit of
    /// measure allows, before anything is recorded or sent.
    /// </summary>
    private async Task<string?> RefuseFulfillmentPrecisionAsync(string orderNo, string action,
        IReadOnlyList<FulfillmentRequestLine> requested, CancellationToken ct)
    {
        // All lines of the order are loaded along with the allowed decimals for each item and unit
        // pair. Requests for line numbers not on the order are skipped.
        var lines = await _db.CustomerOrderLines.AsNoTracking()
            .Where(l => l.SalesOrderNo == orderNo)
            .ToListAsync(ct);
        var precision = await QuantityPrecision.LoadAsync(_db,
            lines.Select(l => (l.ItemNo, l.UnitOfMeasure)), ct);
        foreach (var request in requested)
        {
            var line = lines.FirstOrDefault(l => l.LineNo == request.LineNo);
            if (line == null) continue;
            var decimals = QuantityPrecision.Of(precision, line.ItemNo, line.UnitOfMeasure);
            // A shipping action checks the quantity to ship and an invoicing action checks the
            // quantity to invoice. When both apply, the first refusal wins because ??= keeps it.
            var refusal = FulfillmentActions.Ships(action)
                ? QuantityPrecision.Refuse(line.ItemNo, line.UnitOfMeasure, request.QtyToShip, decimals)
                : null;
            refusal ??= FulfillmentActions.Invoices(action)
                ? QuantityPrecision.Refuse(line.ItemNo, line.UnitOfMeasure, request.QtyToInvoice, decimals)
                : null;
            if (refusal != null)
            {
                return JsonSerializer.Serialize(new { success = false, message = refusal }, JsonOptions);
            }
        }
        return null;
    }

    /// <summary>
    /// Invoices the given lines through the shared flow. The stock shortage check only runs for
    /// actions that FulfillmentActions.Ships accepts.
    /// </summary>
    public Task<string> InvoiceOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default)
    {
        return FulfilAsync(orderNo, linesJson, "Invoice",
            companyId => _apiClient.InvoiceCustomerOrderLinesAsync(companyId, orderNo, linesJson, ct),
            "Failed to record invoice in Retail Transactions.",
            "Invoice recorded successfully in Retail Transactions.", ct);
    }

    /// <summary>
    /// Ships and invoices in one posting, so the precision check can test both quantities on each
    /// line.
    /// </summary>
    public Task<string> ShipAndInvoiceOrderLinesAsync(string orderNo, string linesJson, CancellationToken ct = default)
    {
        return FulfilAsync(orderNo, linesJson, "Ship and Invoice",
            companyId => _apiClient.ShipAndInvoiceCustomerOrderLinesAsync(companyId, orderNo, linesJson, ct),
            "Failed to record shipment and invoice in Retail Transactions.",
            "Shipment and invoice recorded successfully in Retail Transactions.", ct);
    }
}
