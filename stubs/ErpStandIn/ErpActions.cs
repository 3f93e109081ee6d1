// Stand-in for the ERP the till talks to (Business Central, a whole host program): the OData
// actions (codeunit procedures) the till calls under B/E/ODataV4/. A plain stand-in that lets the
// till's own code run: each action stores what was posted in the entity set that serves it and
// answers in the shape the till reads, with numbers from the stand-in's own counters.
using System.Text.Json.Nodes;

namespace ErpStandIn;

public sealed partial class ErpServer
{
    private const string Ok = "ok";

    private ErpResponse RunAction(string action, string? companyId, string body)
    {
        if (companyId is null || Data.Find("companies", "id", companyId) is null)
            return Error(404, "BadRequest_NotFound", $"The company '{companyId}' does not exist.");

        // The action takes one text parameter (payload, jsonPayload or ResponsePayload) holding JSON.
        var wrapper = ErpData.Parse(string.IsNullOrWhiteSpace(body) ? "{}" : body);
        // Any parameter name is accepted here and the first text value is used. Business Central
        // binds action parameters by name and does not accept a body without the declared
        // parameter.
        var text = wrapper.Select(p => ErpData.Text(p.Value)).FirstOrDefault(v => v is not null) ?? "{}";
        var p = ErpData.Parse(text.TrimStart().StartsWith('{') ? text : "{}");

        Func<JsonObject, JsonNode?>? handler = action switch
        {
            "ZALDAREXTransferOrderPostIngest_shipTransferOrder" => q => PostTransfer(q, ship: true),
            "ZALDAREXTransferOrderPostIngest_receiveTransferOrder" => q => PostTransfer(q, ship: false),
            "ZALDAREXTransactionExport_lookupReceipt" => q => Copies("posRetailTransactions", r => Same(r, "receiptNo", q, "receiptNo")),
            "ZALDAREXVerifyManagerOverride_verifyManagerOverride" => q =>
                VerifyApprover(Data.Find("posStaff", "id", ErpData.Text(q, "approverStaffId")), q, checkPassword: true),
            "DLCVerifyManagerOverride_verifyManagerOverrideByName" => q =>
                VerifyApprover(Data.Find("posStaff", "name", ErpData.Text(q, "approverName")), q, checkPassword: true),
            "DLCVerifyManagerOverride_canStaffApprove" => q =>
                VerifyApprover(Data.Find("posStaff", "id", ErpData.Text(q, "staffId")), q, checkPassword: false),
            "ZALDAREXPosShiftIngest_openShift" => OpenShift,
            "ZALDAREXPosShiftIngest_shiftTransition" => ShiftTransition,
            "DLCPOSIncomeExpenseAPI_postIncomeExpense" => q =>
            {
                var (row, _) = Ingest("posDrawerHistories", q, r => r["documentNo"] = Data.NextNo("posDrawerHistories", "documentNo", "IE"));
                return new JsonObject { ["assignedDocumentNo"] = ErpData.Text(row, "documentNo"), ["outcome"] = Ok, ["errorText"] = "" };
            },
            "DLCCashDropIngest_postCashDrop" => q =>
            {
                var (row, duplicate) = Ingest("posDrawerHistories", q, r =>
                {
                    r["documentType"] = ErpData.Text(q, "dropType");
                    r["documentNo"] = Data.NextNo("posDrawerHistories", "documentNo", "CD");
                });
                return new JsonObject
                {
                    ["drawerHistoryNo"] = ErpData.Number(row, "no"), ["documentNo"] = ErpData.Text(row, "documentNo"),
                    ["duplicate"] = duplicate, ["status"] = Ok, ["reason"] = null,
                };
            },
            "DLCDrawerEntryIngest_postDrawerEntry" => q =>
            {
                var (row, duplicate) = Ingest("posDrawerHistories", q, r => r["documentType"] = ErpData.Text(q, "entryType"));
                return new JsonObject { ["drawerHistoryNo"] = ErpData.Number(row, "no"), ["duplicate"] = duplicate, ["status"] = Ok, ["reason"] = null };
            },
            "DLCPosReturnIngest_ingestReturn" => q =>
            {
                var (row, duplicate) = Ingest("posReturns", q, r => r["no"] = Data.NextNo("posReturns", "no", "RT"));
                return new JsonObject { ["no"] = ErpData.Text(row, "no"), ["duplicate"] = duplicate, ["status"] = Ok, ["reason"] = null };
            },
            "DLCPosSuspendIngest_ingestSuspend" => q =>
            {
                var (row, duplicate) = Ingest("posSuspendedSales", q, r => r["documentNo"] = ErpData.Text(q, "documentNo") is { Length: > 0 } tillNo ? tillNo : Data.NextNo("posSuspendedSales", "documentNo", "SUS"));
                var no = ErpData.Text(row, "documentNo");
                return new JsonObject { ["documentNo"] = no, ["no"] = no, ["duplicate"] = duplicate, ["status"] = Ok, ["reason"] = "" };
            },
            "DLCPosResumeAction_resumeSuspend" => ResumeSuspend,
            "DLCInventoryLookup_getInventoryLookup" => q => new JsonArray(Data.Set("posInventory")
                .Where(r => Same(r, "itemNo", q, "itemNo") && (ErpData.Text(q, "variantCode") is null or "" || Same(r, "variantCode", q, "variantCode")))
                .Select(r => (JsonNode)new JsonObject { ["locationCode"] = ErpData.Text(r, "locationCode"), ["quantity"] = ErpData.Number(r, "quantity") })
                .ToArray()),
            "DLCInventoryLookup_getStoreStock" => q => new JsonObject
            {
                ["rows"] = new JsonArray(Data.Set("posInventory").Where(r => Same(r, "locationCode", q, "locationCode"))
                    .Select(r => (JsonNode)new JsonObject
                    {
                        ["itemNo"] = ErpData.Text(r, "itemNo"), ["variantCode"] = ErpData.Text(r, "variantCode") ?? "",
                        ["available"] = ErpData.Number(r, "quantity"),
                    }).ToArray()),
                ["reservations"] = Copies("posStockReservations", r => Same(r, "locationCode", q, "locationCode")),
            },
            "DLCPosCustomerIngest_createCustomer" or "DLCPosCustomerIngest_stageCustomerCreate" => CreateCustomer,
            "DLCPosCustomerIngest_stageCustomerUpdate" => UpdateCustomer,
            "DLCPosShipToIngest_createShipTo" => CreateShipTo,
            "DLCPosCustomerOrder_getOrderReceiptStatus" => q => new JsonArray(Data.Set("posCustomerOrderHeaders")
                .Where(r => (q["receiptNos"] as JsonArray ?? []).Any(n => string.Equals(ErpData.Text(n), ErpData.Text(r, "posReceiptNo"), StringComparison.OrdinalIgnoreCase)))
                .Select(r => (JsonNode)new JsonObject
                {
                    ["posReceiptNo"] = ErpData.Text(r, "posReceiptNo"), ["salesOrderNo"] = ErpData.Text(r, "salesOrderNo"),
                    ["processingStatus"] = ErpData.Text(r, "processingStatus") ?? "Processed", ["lastError"] = ErpData.Text(r, "lastError") ?? "",
                }).ToArray()),
            "DLCPosCustomerOrder_createOrder" => CreateOrder,
            "DLCPosCustomerOrder_updateOrder" => q => Order(q, order => MergeOrder(order, q)),
            "DLCPosCustomerOrder_cancelOrder" => q => Order(q, order => order["fulfillmentStatus"] = "Cancelled"),
            "DLCPosCustomerOrder_acceptOrder" => q => Order(q, order => order["fulfillmentStatus"] = "Accepted"),
            "DLCPosCustomerOrder_getOrderDetails" => q => Order(q, _ => { }),
            "DLCPosCustomerOrder_getOrders" => q => new JsonArray(Data.Set("posCustomerOrderHeaders")
                .Where(r => Same(r, "storeId", q, "storeId")
                            && (ErpData.Number(q, "staffId") == 0 || ErpData.Number(r, "staffId") == ErpData.Number(q, "staffId"))
                            && (ErpData.Text(q, "searchQuery") is not { Length: > 0 } s
                                || r.Any(f => ErpData.Text(f.Value)?.Contains(s, StringComparison.OrdinalIgnoreCase) == true)))
                .Select(r => r.DeepClone()).ToArray()),
            "DLCPosCustomerOrder_shipLines" => q => PostOrderLines(q, ship: true, invoice: false),
            "DLCPosCustomerOrder_invoiceLines" => q => PostOrderLines(q, ship: false, invoice: true),
            "DLCPosCustomerOrder_shipAndInvoiceLines" => q => PostOrderLines(q, ship: true, invoice: true),
            "DLCPosCustomerOrder_postInstallment" or "DLCPosCustomerOrder_postInvoicePayment" => OrderPayment,
            _ => null,
        };
        if (handler is null)
            return Error(404, "BadRequest_NotFound", $"No HTTP resource was found for the action '{action}'.");
        try
        {
            var result = handler(p);
            return new(200, new JsonObject { ["value"] = result?.ToJsonString() ?? "" });
        }
        catch (ErpRefusal refusal)
        {
            return Error(400, "Application_DialogException", refusal.Message);
        }
    }

    /// <summary>An error the ERP's own logic raises; the caller gets it as a 400 with the message.</summary>
    private sealed class ErpRefusal(string message) : Exception(message);

    private static bool Same(JsonObject row, string field, JsonObject query, string queryField) =>
        string.Equals(ErpData.Text(row, field), ErpData.Text(query, queryField), StringComparison.OrdinalIgnoreCase);

    private JsonArray Copies(string set, Func<JsonObject, bool> keep) =>
        new(Data.Set(set).Where(keep).Select(r => r.DeepClone()).ToArray());

    /// <summary>
    /// Stores <paramref name="payload"/> in <paramref name="set"/> once per client key; the row
    /// already stored under the key answers a repeat. <paramref name="number"/> gives a new row its numbers.
    /// </summary>
    private (JsonObject Row, bool Duplicate) Ingest(string set, JsonObject payload, Action<JsonObject>? number = null)
    {
        var key = ErpData.Text(payload, "clientKey");
        if (!string.IsNullOrEmpty(key) && Data.Find(set, "clientKey", key) is { } known) return (known, true);
        var row = ErpData.Parse(payload.ToJsonString());
        row.Remove("systemId");
        if (set == "posDrawerHistories")
        {
            row["no"] = Data.NextInt(set, "no");
            row["storeId"] ??= ErpData.Text(payload, "storeNo");
            row["postingDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd");
        }
        number?.Invoke(row);
        return (Data.Insert(set, row), false);
    }

    /// <summary>
    /// Ships or receives the given quantities of a transfer order's lines, keeping the lines'
    /// quantities and the order's status (Released, then Finished once all is received). A line
    /// that is unknown or asks for more than is left refuses the whole posting, as the ERP's
    /// posting error does.
    /// </summary>
    private JsonNode PostTransfer(JsonObject q, bool ship)
    {
        var docNo = ErpData.Text(q, "documentNo");
        var order = Data.Find("posTransferOrders", "no", docNo) ?? throw new ErpRefusal($"Transfer Order {docNo} does not exist.");
        var lines = Data.Set("posTransferOrderLines").Where(l => ErpData.Text(l, "documentNo") == docNo).ToList();
        var postings = new List<(JsonObject Line, decimal Qty)>();
        foreach (var posted in q["lines"] as JsonArray ?? [])
        {
            var p = (JsonObject)posted!;
            var line = lines.FirstOrDefault(l => ErpData.Number(l, "lineNo") == ErpData.Number(p, "lineNo"))
                       ?? throw new ErpRefusal($"Transfer Line {docNo} {ErpData.Number(p, "lineNo")} does not exist.");
            var qty = ErpData.Number(p, ship ? "qtyToShip" : "qtyToReceive");
            var left = ship ? ErpData.Number(line, "quantity") - ErpData.Number(line, "quantityShipped")
                            : ErpData.Number(line, "quantityShipped") - ErpData.Number(line, "quantityReceived");
            if (qty <= 0 || qty > left)
                throw new ErpRefusal($"Line {ErpData.Number(line, "lineNo")}: you cannot {(ship ? "ship" : "receive")} {qty}; {left} is left.");
            postings.Add((line, qty));
        }
        if (postings.Count == 0) throw new ErpRefusal("There is nothing to post.");

        foreach (var (line, qty) in postings)
        {
            var field = ship ? "quantityShipped" : "quantityReceived";
            line[field] = ErpData.Number(line, field) + qty;
            line["qtyToShip"] = ErpData.Number(line, "quantity") - ErpData.Number(line, "quantityShipped");
            line["qtyToReceive"] = ErpData.Number(line, "quantityShipped") - ErpData.Number(line, "quantityReceived");
            line["outstandingQuantity"] = ErpData.Number(line, "quantity") - ErpData.Number(line, "quantityReceived");
        }
        bool finished = lines.All(l => ErpData.Number(l, "quantityReceived") >= ErpData.Number(l, "quantity"));
        string status = finished ? "Finished" : "Released";
        foreach (var line in lines) { line["status"] = status; Data.Touch(line); }
        if (ship) order["lastShipmentNo"] = Data.NextNo("posTransferOrders", "lastShipmentNo", "TS");
        else order["lastReceiptNo"] = Data.NextNo("posTransferOrders", "lastReceiptNo", "TR");
        order["status"] = status;
        Data.Touch(order);
        return new JsonObject { ["documentNo"] = docNo, ["clientKey"] = Guid.NewGuid().ToString(), ["status"] = status, ["queued"] = false };
    }

    private const string BcRejected = "rejected";

    /// <summary>
    /// Whether a staff row may approve the operation at the store: it exists, is active, belongs
    /// to the store (or to none), holds canApprove&lt;operation&gt;, and - when asked - its password matches.
    /// </summary>
    private static JsonNode VerifyApprover(JsonObject? staff, JsonObject q, bool checkPassword)
    {
        string? reason = null;
        var store = ErpData.Text(q, "storeId") ?? ErpData.Text(q, "storeNo");
        if (staff is null) reason = "bad-staff";
        else if (ErpData.Text(staff, "status") == "false") reason = "bad-staff";
        else if (checkPassword && ErpData.Text(staff, "password") != ErpData.Text(q, "approverPassword")) reason = "bad-password";
        else if (ErpData.Text(staff, "store") is { Length: > 0 } home && !string.Equals(home, store, StringComparison.OrdinalIgnoreCase)) reason = "bad-staff";
        else if (ErpData.Text(staff, "canApprove" + ErpData.Text(q, "operation")) != "true") reason = "not-authorized";
        return new JsonObject
        {
            ["authorized"] = reason is null, ["approvedByStaffId"] = reason is null ? ErpData.Number(staff!, "id") : 0, ["reason"] = reason,
        };
    }

    private JsonNode OpenShift(JsonObject q)
    {
        var (row, duplicate) = Ingest("posShifts", q, r =>
        {
            r["shiftNo"] = Data.NextNo("posShifts", "shiftNo", "SH");
            r["status"] = "Open";
        });
        return ShiftResult(ErpData.Text(row, "shiftNo"), duplicate, Ok, null, null);
    }

    private JsonNode ShiftTransition(JsonObject q)
    {
        var shift = Data.Find("posShifts", "shiftNo", ErpData.Text(q, "shiftNo"));
        if (shift is null) return ShiftResult(ErpData.Text(q, "shiftNo"), false, "not-found", "Shift not found.", null);
        bool duplicate = Same(shift, "lastTransitionKey", q, "clientKey");
        if (!duplicate)
        {
            shift["status"] = ErpData.Text(q, "transitionType");
            shift["lastTransitionKey"] = ErpData.Text(q, "clientKey");
            shift["lastTransitionAt"] = ErpData.Text(q, "transitionAt");
            if (q["reconciliation"] is { } rec) shift["reconciliation"] = rec.DeepClone();
            Data.Touch(shift);
        }
        return ShiftResult(ErpData.Text(shift, "shiftNo"), duplicate, Ok, null, null);
    }

    private static JsonObject ShiftResult(string? no, bool duplicate, string status, string? reason, string? device) => new()
    {
        ["shiftNo"] = no, ["duplicate"] = duplicate, ["status"] = status, ["reason"] = reason, ["conflictingDevice"] = device,
    };

    /// <summary>Hands a suspended sale to the resuming till and takes it off the ERP's list.</summary>
    private JsonNode ResumeSuspend(JsonObject q)
    {
        var sale = Data.Set("posSuspendedSales").FirstOrDefault(s => Same(s, "documentNo", q, "documentNo"));
        if (sale is null)
            return new JsonObject { ["success"] = false, ["documentNo"] = ErpData.Text(q, "documentNo"), ["status"] = "not-found", ["reason"] = "Suspended sale not found.", ["lines"] = new JsonArray() };
        Data.Set("posSuspendedSales").Remove(sale);
        var result = ErpData.Parse(sale.ToJsonString());
        result["success"] = true;
        result["status"] = Ok;
        result["reason"] = "";
        result["lines"] ??= new JsonArray();
        return result;
    }

    private JsonNode CreateCustomer(JsonObject q)
    {
        var (row, duplicate) = Ingest("posCustomers", Flatten(q, "customer"), r =>
        {
            r["no"] = Data.NextNo("posCustomers", "no", "C");
            r.Remove("customerNo");
        });
        return new JsonObject { ["no"] = ErpData.Text(row, "no"), ["systemId"] = ErpData.Text(row, "systemId"), ["name"] = ErpData.Text(row, "name"), ["duplicate"] = duplicate };
    }

    private JsonNode? UpdateCustomer(JsonObject q)
    {
        var row = Data.Find("posCustomers", "no", ErpData.Text(q, "customerNo"));
        if (row is null) return null;
        foreach (var (name, value) in q["customer"] as JsonObject ?? []) row[name] = value?.DeepClone();
        Data.Touch(row);
        return new JsonObject { ["no"] = ErpData.Text(row, "no"), ["systemId"] = ErpData.Text(row, "systemId"), ["name"] = ErpData.Text(row, "name"), ["duplicate"] = false };
    }

    private JsonNode CreateShipTo(JsonObject q)
    {
        var flat = Flatten(q, "shipTo");
        if (Data.Find("posCustomers", "no", ErpData.Text(flat, "customerNo")) is null)
            return new JsonObject { ["customerNo"] = ErpData.Text(flat, "customerNo"), ["code"] = ErpData.Text(flat, "code"), ["duplicate"] = false, ["status"] = "Failed", ["reason"] = "Customer not found." };
        var (row, duplicate) = Ingest("posCustomerShipTo", flat, r =>
        {
            if (string.IsNullOrEmpty(ErpData.Text(r, "code"))) r["code"] = Data.NextNo("posCustomerShipTo", "code", "ST", 3);
        });
        return new JsonObject
        {
            ["customerNo"] = ErpData.Text(row, "customerNo"), ["code"] = ErpData.Text(row, "code"), ["systemId"] = ErpData.Text(row, "systemId"),
            ["duplicate"] = duplicate, ["status"] = Ok, ["reason"] = null,
        };
    }

    /// <summary>The fields of the nested object <paramref name="inner"/> next to the payload's own (clientKey, template).</summary>
    private static JsonObject Flatten(JsonObject q, string inner)
    {
        var flat = ErpData.Parse(q.ToJsonString());
        flat.Remove(inner);
        foreach (var (name, value) in q[inner] as JsonObject ?? []) flat[name] = value?.DeepClone();
        return flat;
    }

    private JsonNode CreateOrder(JsonObject q)
    {
        var header = ErpData.Parse(q.ToJsonString());
        header.Remove("lines");
        header["salesOrderNo"] = Data.NextNo("posCustomerOrderHeaders", "salesOrderNo", "SO");
        header["fulfillmentStatus"] ??= "Open";
        Data.Insert("posCustomerOrderHeaders", header);
        MergeOrder(header, q);
        return OrderWithLines(header);
    }

    /// <summary>
    /// Header fields and lines (by lineNo, new lines numbered on) of an order, then its amounts:
    /// each line's quantity times its unit price (prices include VAT, as the items hold them), the
    /// order's total and the balance still due after its prepayments.
    /// </summary>
    private void MergeOrder(JsonObject order, JsonObject q)
    {
        var no = ErpData.Text(order, "salesOrderNo");
        foreach (var (name, value) in q)
            if (name is not ("lines" or "orderNo" or "salesOrderNo")) order[name] = value?.DeepClone();
        foreach (var posted in q["lines"] as JsonArray ?? [])
        {
            var line = ErpData.Parse(posted!.ToJsonString());
            line["salesOrderNo"] = no;
            var known = Data.Set("posCustomerOrderLines").FirstOrDefault(l => ErpData.Text(l, "salesOrderNo") == no && ErpData.Number(l, "lineNo") == ErpData.Number(line, "lineNo") && ErpData.Number(line, "lineNo") != 0);
            if (known is null)
            {
                line["lineNo"] = Data.NextInt("posCustomerOrderLines", "lineNo", 10000, l => ErpData.Text(l, "salesOrderNo") == no);
                Data.Insert("posCustomerOrderLines", line);
            }
            else
            {
                foreach (var (name, value) in line) known[name] = value?.DeepClone();
                Data.Touch(known);
            }
        }
        decimal total = 0;
        foreach (var line in Data.Set("posCustomerOrderLines").Where(l => ErpData.Text(l, "salesOrderNo") == no))
        {
            var amount = Math.Round(ErpData.Number(line, "quantity") * ErpData.Number(line, "unitPrice"), 2);
            line["lineAmount"] = amount;
            line["amountIncludingVAT"] = amount;
            line["unitPriceInclVAT"] = ErpData.Number(line, "unitPrice");
            total += amount;
        }
        order["amountIncludingVAT"] = total;
        order["balanceDue"] = total - ErpData.Number(order, "prepaymentAmountInvoiced");
        Data.Touch(order);
    }

    /// <summary>Runs <paramref name="change"/> on the order named by orderNo and answers the order with its lines, or an error text.</summary>
    private JsonNode Order(JsonObject q, Action<JsonObject> change)
    {
        var order = Data.Find("posCustomerOrderHeaders", "salesOrderNo", ErpData.Text(q, "orderNo"));
        if (order is null) return new JsonObject { ["error"] = $"Order {ErpData.Text(q, "orderNo")} not found." };
        change(order);
        Data.Touch(order);
        return OrderWithLines(order);
    }

    private JsonObject OrderWithLines(JsonObject order)
    {
        var copy = ErpData.Parse(order.ToJsonString());
        copy["lines"] = Copies("posCustomerOrderLines", l => ErpData.Text(l, "salesOrderNo") == ErpData.Text(order, "salesOrderNo"));
        copy["invoices"] = Copies("posCustomerOrderInvoices", i => ErpData.Text(i, "salesOrderNo") == ErpData.Text(order, "salesOrderNo"));
        return copy;
    }

    /// <summary>
    /// Ships and/or invoices the lines' qtyToShip / qtyToInvoice; a quantity to ship above what is
    /// outstanding, or to invoice above what is shipped and not invoiced, refuses the whole posting.
    /// What is invoiced is posted as one invoice of its amount less the prepayment not yet deducted.
    /// </summary>
    private JsonNode PostOrderLines(JsonObject q, bool ship, bool invoice) => Order(q, order =>
    {
        var no = ErpData.Text(order, "salesOrderNo");
        var postings = new List<(JsonObject Line, decimal Ship, decimal Invoice)>();
        foreach (var posted in q["lines"] as JsonArray ?? [])
        {
            var p = (JsonObject)posted!;
            var line = Data.Set("posCustomerOrderLines").FirstOrDefault(l => ErpData.Text(l, "salesOrderNo") == no && ErpData.Number(l, "lineNo") == ErpData.Number(p, "lineNo"));
            if (line is null) continue;
            var toShip = ship ? ErpData.Number(p, "qtyToShip") : 0;
            var toInvoice = invoice ? ErpData.Number(p, "qtyToInvoice") : 0;
            var shipLeft = ErpData.Number(line, "quantity") - ErpData.Number(line, "qtyShipped");
            var invoiceLeft = ErpData.Number(line, "qtyShipped") + toShip - ErpData.Number(line, "qtyInvoiced");
            if (toShip > shipLeft) throw new ErpRefusal($"Line {ErpData.Number(line, "lineNo")}: only {shipLeft} left to ship.");
            if (toInvoice > invoiceLeft) throw new ErpRefusal($"Line {ErpData.Number(line, "lineNo")}: only {invoiceLeft} shipped and not invoiced.");
            postings.Add((line, toShip, toInvoice));
        }
        decimal invoiced = 0;
        foreach (var (line, toShip, toInvoice) in postings)
        {
            line["qtyShipped"] = ErpData.Number(line, "qtyShipped") + toShip;
            line["qtyInvoiced"] = ErpData.Number(line, "qtyInvoiced") + toInvoice;
            if (ErpData.Number(line, "quantity") > 0) invoiced += toInvoice * ErpData.Number(line, "amountIncludingVAT") / ErpData.Number(line, "quantity");
            Data.Touch(line);
        }
        if (invoiced > 0)
        {
            invoiced = Math.Round(invoiced, 2);
            var deduct = Math.Min(invoiced, ErpData.Number(order, "prepaymentAmountInvoiced") - ErpData.Number(order, "prepaymentAmountDeducted"));
            order["prepaymentAmountDeducted"] = ErpData.Number(order, "prepaymentAmountDeducted") + deduct;
            PostInvoice(order, invoiced - deduct, invoiced - deduct);
        }
        var lines = Data.Set("posCustomerOrderLines").Where(l => ErpData.Text(l, "salesOrderNo") == no).ToList();
        if (lines.Count > 0 && lines.All(l => ErpData.Number(l, "qtyInvoiced") >= ErpData.Number(l, "quantity"))) order["fulfillmentStatus"] = "Invoiced";
        else if (lines.Count > 0 && lines.All(l => ErpData.Number(l, "qtyShipped") >= ErpData.Number(l, "quantity"))) order["fulfillmentStatus"] = "Shipped";
    });

    /// <summary>Posts an invoice of the order for <paramref name="amount"/>, of which <paramref name="remaining"/> is left to pay.</summary>
    private void PostInvoice(JsonObject order, decimal amount, decimal remaining) => Data.Insert("posCustomerOrderInvoices", new JsonObject
    {
        ["invoiceNo"] = Data.NextNo("posCustomerOrderInvoices", "invoiceNo", "SI"), ["salesOrderNo"] = ErpData.Text(order, "salesOrderNo"),
        ["customerNo"] = ErpData.Text(order, "customerNo"), ["customerName"] = ErpData.Text(order, "customerName"),
        ["storeId"] = ErpData.Text(order, "storeId"), ["postingDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd"),
        ["invoiceAmount"] = amount, ["amountRemaining"] = remaining, ["isOpen"] = remaining > 0, ["pendingPaymentAmount"] = 0,
    });

    /// <summary>
    /// An installment on an order or a payment on an invoice, stored with a payment id of its own;
    /// it lowers what is still due on the order (the answer carries the order's new amounts) or on
    /// the invoice. An installment is posted as a prepayment invoice of the order, paid at once.
    /// </summary>
    private JsonNode OrderPayment(JsonObject q)
    {
        var row = ErpData.Parse(q.ToJsonString());
        row["paymentId"] = Guid.NewGuid().ToString();
        var answer = ErpData.Parse(Data.Insert("posCustomerOrderPayments", row).ToJsonString());
        if (Data.Find("posCustomerOrderHeaders", "salesOrderNo", ErpData.Text(q, "orderNo")) is { } order)
        {
            order["prepaymentAmountInvoiced"] = ErpData.Number(order, "prepaymentAmountInvoiced") + ErpData.Number(q, "amount");
            order["balanceDue"] = ErpData.Number(order, "amountIncludingVAT") - ErpData.Number(order, "prepaymentAmountInvoiced");
            answer["prepaymentAmountInvoiced"] = order["prepaymentAmountInvoiced"]!.DeepClone();
            answer["balanceDue"] = order["balanceDue"]!.DeepClone();
            PostInvoice(order, ErpData.Number(q, "amount"), 0);
            Data.Touch(order);
        }
        if (Data.Find("posCustomerOrderInvoices", "invoiceNo", ErpData.Text(q, "invoiceNo")) is { } invoice)
        {
            invoice["amountRemaining"] = ErpData.Number(invoice, "amountRemaining") - ErpData.Number(q, "amount");
            invoice["isOpen"] = ErpData.Number(invoice, "amountRemaining") > 0;
            Data.Touch(invoice);
        }
        return answer;
    }
}
