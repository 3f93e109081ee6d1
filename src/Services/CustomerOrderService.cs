using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Lifecycle actions on a Business Central customer order from the cash register:
/// making a deposit / installment and accepting the order (and with it BC reserving the stock).
/// </summary>
public partial class CustomerOrderService : ICustomerOrderService
{
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    // Keys of Business Central's order and payment responses.
    private const string PaymentIdKey = "paymentId";
    private const string PaymentMethodCodeKey = "paymentMethodCode";
    private const string OrderCompletedKey = "orderCompleted";
    private const string ChangePendingKey = "changePending";
    private const string ChangeErrorKey = "changeError";

    // The local drawer ledger's posting date and time, as the sale and shift entries write them.
    private const string LocalDrawerDateFormat = "yyyy-MM-dd";
    private const string LocalDrawerTimeFormat = "HH:mm:ss";

    // Shown when Business Central refuses without a readable message.
    private const string CreateFailedMessage = "The customer order could not be created in Business Central. Try again.";
    private const string InstallmentFailedMessage = "The payment could not be recorded on the order in Business Central. Try again.";
    private const string InvoicePaymentFailedMessage = "The payment could not be recorded on the invoice in Business Central. Try again.";
    private const string AcceptFailedMessage = "The order could not be accepted in Business Central. Try again.";
    private const string UpdateFailedMessage = "The changes to the order could not be saved in Business Central. Try again.";
    private const string PaymentWaitingForShiftInstallment = "The payment is saved on this till and will be recorded on the order once the shift reaches Business Central.";
    private const string PaymentWaitingForShiftInvoice = "The payment is saved on this till and will be recorded on the invoice once the shift reaches Business Central.";

    // Static, because the service is scoped: the background-sync throttle holds across requests.
    private static DateTime _lastAutoSyncUtc;
    private static int _isSyncing;

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _apiClient;
    private readonly ILocalSettingsService _localSettings;
    private readonly IStockAvailabilityService? _stock;
    private readonly IServiceScopeFactory? _scopeFactory;
    private readonly ILogger<CustomerOrderService> _logger;

    public CustomerOrderService(BraratiaDbContext db, IBcApiClient apiClient, ILocalSettingsService localSettings,
        ILogger<CustomerOrderService> logger, IStockAvailabilityService? stock = null,
        IServiceScopeFactory? scopeFactory = null)
    {
        _db = db;
        _apiClient = apiClient;
        _localSettings = localSettings;
        _logger = logger;
        _stock = stock;
        _scopeFactory = scopeFactory;
    }

    private async Task<string> GetCompanyIdAsync() =>
        await _localSettings.GetAsync("bc.selectedCompanyId") ?? string.Empty;

    /// <summary>
    /// The Business Central code of the till's shift. Waiting while the shift has not reached Business
    /// Central yet; a blank shift id is not waiting and has no code.
    /// </summary>
    private async Task<(bool Waiting, string Code)> BcShiftForAsync(string? shiftId, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(shiftId)) return (false, string.Empty);
        var shift = await _db.Shifts.AsNoTracking()
            .FirstOrDefaultAsync(s => s.ShiftId == shiftId || s.BcShiftCode == shiftId, ct);
        return string.IsNullOrEmpty(shift?.BcShiftCode) ? (true, string.Empty) : (false, shift.BcShiftCode);
    }

    private async Task<string?> RefuseUnsyncedOrderAsync(string orderNo, CancellationToken ct)
    {
        var header = await _db.CustomerOrderHeaders.AsNoTracking()
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
        return header is not null && CustomerOrderStatuses.IsUnsynced(header.FulfillmentStatus)
            ? JsonSerializer.Serialize(new { success = false, error = CustomerOrderReasons.ForUnsyncedOrder(header) }, JsonOptions)
            : null;
    }

    private async Task<string> ShipFromLocationAsync(string storeId, string? customerLocation, CancellationToken ct) =>
        customerLocation ?? await PickupLocationAsync(storeId, ct);

    /// <summary>Refuses when the till's stock check finds a shortage; null when it passes or no check is registered.</summary>
    private async Task<string?> RefuseShortStockAsync(string storeId, IEnumerable<StockRequestLine> lines, CancellationToken ct)
    {
        if (_stock is null) return null;
        var result = await _stock.CheckAsync(storeId, lines, null, ct);
        return result.Ok ? null : JsonSerializer.Serialize(new { success = false, error = result.Message }, JsonOptions);
    }

    /// <summary>Refuses a shipment whose quantities the ship-from location does not hold.</summary>
    private async Task<string?> RefuseShortShipmentAsync(string orderNo, string linesJson, CancellationToken ct)
    {
        var header = await _db.CustomerOrderHeaders.AsNoTracking().Include(h => h.Lines)
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
        if (header is null) return null;
        var location = await ShipFromLocationAsync(header.StoreId, await OrderLocationAsync(header.CustomerNo, ct), ct);
        var requested = new List<StockRequestLine>();
        foreach (var request in FulfillmentActions.Parse(linesJson).Where(r => r.QtyToShip > 0))
        {
            var line = header.Lines.FirstOrDefault(l => l.LineNo == request.LineNo);
            if (line is null || line.IsSystemLine) continue;
            requested.Add(new StockRequestLine(line.ItemNo, string.Empty, line.UnitOfMeasure, request.QtyToShip,
                null, string.IsNullOrWhiteSpace(line.LocationCode) ? location : line.LocationCode,
                request.LineNo.ToString(), orderNo));
        }
        return await RefuseShortStockAsync(header.StoreId, requested, ct);
    }

    private static string? OrderSetupError(Store? store, string storeId)
    {
        if (store is null) return string.Format(CustomerOrderReasons.StoreSetupUnavailable, storeId);
        if (string.IsNullOrWhiteSpace(store.CustomerOrderNoSeries)) return string.Format(CustomerOrderReasons.OrderNoSeriesMissing, storeId);
        if (string.IsNullOrWhiteSpace(store.ShipShipmentMethod)) return string.Format(CustomerOrderReasons.ShipShipmentMethodMissing, storeId);
        if (string.IsNullOrWhiteSpace(store.PickupShipmentMethod)) return string.Format(CustomerOrderReasons.PickupShipmentMethodMissing, storeId);
        return null;
    }

    /// <summary>
    /// The settling setup a deposit needs, and the store's minimum deposit. A deposit percentage of 0
    /// (an installment on an existing order) is not held to the minimum.
    /// </summary>
    private static string? DepositSettlingSetupError(Store? store, string storeId, bool isLayaway, decimal depositPct)
    {
        if (store is null) return string.Format(CustomerOrderReasons.StoreSetupUnavailable, storeId);
        if (string.IsNullOrWhiteSpace(store.DepositSettlingTemplate) || string.IsNullOrWhiteSpace(store.DepositSettlingBatch))
            return string.Format(CustomerOrderReasons.DepositSettlingNotConfigured, storeId);
        if (string.IsNullOrWhiteSpace(store.InvoiceSettlingTemplate) || string.IsNullOrWhiteSpace(store.InvoiceSettlingBatch))
            return string.Format(CustomerOrderReasons.InvoiceSettlingNotAssigned, storeId);
        if (depositPct == 0) return null;
        var minimum = isLayaway ? store.LayawayMinDepositPct : store.CustomerOrderDepositPct;
        return depositPct < minimum
            ? string.Format(isLayaway ? CustomerOrderReasons.LayawayDepositBelowMinimum : CustomerOrderReasons.OrderDepositBelowMinimum,
                depositPct, minimum, storeId)
            : null;
    }

    /// <summary>
    /// Creates a customer order or layaway in Business Central. The store's order setup, the customer,
    /// the lines' precision and stock, and for a deposit its payment method and settling setup are checked
    /// on the till first; blank units and locations are filled from the item and the store. A deposit is then
    /// taken on the new order as an installment.
    /// </summary>
    public async Task<string> CreateCustomerOrderAsync(string jsonPayload, CancellationToken ct = default)
    {
        try
        {
            var node = JsonNode.Parse(jsonPayload) as JsonObject
                ?? throw new JsonException("The order must be a JSON object.");
            using var doc = JsonDocument.Parse(jsonPayload);
            var root = doc.RootElement;
            string Text(string key) => root.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() ?? "" : "";
            decimal Number(string key) => root.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetDecimal() : 0m;

            var storeId = Text("storeId");
            var customerNo = Text("customerNo");
            var staffId = root.TryGetProperty("staffId", out var sid) && sid.ValueKind == JsonValueKind.Number ? sid.GetInt32() : 0;
            var isLayaway = root.TryGetProperty("isLayaway", out var lay) && lay.ValueKind == JsonValueKind.True;
            var deposit = Number("depositAmount");
            var paymentMethodCode = Text(PaymentMethodCodeKey);

            if (string.IsNullOrWhiteSpace(customerNo))
                return JsonSerializer.Serialize(new { success = false, error = CustomerOrderReasons.CustomerRequired }, JsonOptions);
            if (await RefuseMissingOrderSetupAsync(storeId, ct) is { } setupError)
                return setupError;
            if (deposit > 0)
            {
                if (string.IsNullOrWhiteSpace(paymentMethodCode))
                    return JsonSerializer.Serialize(new { success = false, error = CustomerOrderReasons.PaymentMethodRequired }, JsonOptions);
                if (await RefuseMissingDepositSetupAsync(storeId, isLayaway, Number("depositPct"), ct) is { } depositError)
                    return depositError;
            }

            if (node["lines"] is not JsonArray lines || lines.Count == 0)
                return JsonSerializer.Serialize(new { success = false, error = "Add at least one line to the order." }, JsonOptions);
            if (await RefuseOrderLinePrecisionAsync(root.GetProperty("lines"), ct) is { } precisionError)
                return precisionError;

            var orderLocation = await OrderLocationAsync(customerNo, ct);
            var stockLines = new List<StockRequestLine>();
            foreach (var line in lines.OfType<JsonObject>())
            {
                var itemNo = line["itemNo"]?.GetValue<string>() ?? "";
                if (string.IsNullOrWhiteSpace(line["unitOfMeasure"]?.GetValue<string>()))
                    line["unitOfMeasure"] = await BaseUnitOfMeasureAsync(itemNo, ct);
                if (string.IsNullOrWhiteSpace(line["locationCode"]?.GetValue<string>()))
                    line["locationCode"] = await ShipFromLocationAsync(storeId, orderLocation, ct);
                var qty = line["quantity"] is JsonValue q && q.TryGetValue<decimal>(out var qv) ? qv : 0m;
                if (!string.IsNullOrWhiteSpace(itemNo) && qty > 0)
                    stockLines.Add(new StockRequestLine(itemNo, line["variantCode"]?.GetValue<string>() ?? string.Empty,
                        line["unitOfMeasure"]!.GetValue<string>(), qty, null, line["locationCode"]!.GetValue<string>()));
            }
            if (await RefuseShortStockAsync(storeId, stockLines, ct) is { } shortStock)
                return shortStock;

            var drawerId = await ResolveDrawerIdAsync(root, staffId, ct);
            node["drawerId"] = drawerId;

            var companyId = await GetCompanyIdAsync();
            var res = await _apiClient.CreateCustomerOrderAsync(companyId, node.ToJsonString(), ct);
            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                _logger.LogWarning("CreateCustomerOrderAsync error: {Error}", res.ErrorMessage);
                return JsonSerializer.Serialize(new { success = false, error = ReadableError(res.ErrorMessage, res.StatusCode, CreateFailedMessage) }, JsonOptions);
            }

            if (deposit > 0)
            {
                using var created = JsonDocument.Parse(res.Data);
                if (created.RootElement.TryGetProperty("salesOrderNo", out var no) && no.ValueKind == JsonValueKind.String)
                    return await PostInstallmentAsync(no.GetString()!, deposit, Text("shiftId"), drawerId, paymentMethodCode, ct);
            }
            return res.Data;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "CreateCustomerOrderAsync exception");
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// The order's invoices that still have an amount to pay, after bringing the order's invoices
    /// from Business Central, so one just posted can be paid at once.
    /// </summary>
    public async Task<string> GetOpenInvoicesForOrderAsync(string orderNo, CancellationToken ct = default)
    {
        try
        {
            try
            {
                var invoices = await _apiClient.GetDeltaAsync<Sync.CustomerOrderInvoiceDto>(await GetCompanyIdAsync(),
                    CustomerOrderInvoiceCache.EntitySet, null!, 0, $"salesOrderNo eq '{orderNo.Replace("'", "''")}'", ct);
                await CustomerOrderInvoiceCache.UpsertAsync(_db, invoices.Items, ct);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Could not bring the invoices of order {OrderNo}", orderNo);
            }

            var header = await _db.CustomerOrderHeaders.AsNoTracking().Include(h => h.Lines)
                .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
            if (header is null)
                return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);
            var state = await CustomerOrderStateCalculator.DeriveAsync(_db, header, ct);
            return JsonSerializer.Serialize(state.PayableInvoices.Select(p => new
            {
                invoiceNo = p.Invoice.InvoiceNo,
                salesOrderNo = p.Invoice.SalesOrderNo,
                postingDate = p.Invoice.PostingDate,
                invoiceAmount = p.Invoice.InvoiceAmount,
                remaining = p.Remaining,
            }), JsonOptions);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "GetOpenInvoicesForOrderAsync exception");
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Pays an order invoice. The payload carries invoiceNo, amount, paymentMethodCode, storeId, staffId,
    /// shiftId and drawerId. While the shift has not reached Business Central the payment waits on the till.
    /// </summary>
    public async Task<string> PayCustomerOrderInvoiceAsync(string jsonPayload, CancellationToken ct = default)
    {
        try
        {
            using var doc = JsonDocument.Parse(jsonPayload);
            var root = doc.RootElement;
            string Text(string key) => root.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() ?? "" : "";
            var invoiceNo = Text("invoiceNo");
            var amount = root.TryGetProperty("amount", out var a) && a.ValueKind == JsonValueKind.Number ? a.GetDecimal() : 0m;
            var paymentMethodCode = Text(PaymentMethodCodeKey);
            var storeId = Text("storeId");
            var staffId = root.TryGetProperty("staffId", out var s) && s.ValueKind == JsonValueKind.Number ? s.GetInt32() : 0;
            var shiftId = Text("shiftId");
            var drawerId = Text("drawerId");

            if (await RefuseOrderPaymentAsync("Invoice Payment", invoiceNo, amount, ct) is { } rejection)
                return JsonSerializer.Serialize(new { success = false, error = rejection }, JsonOptions);

            var invoice = await _db.CustomerOrderInvoices.AsNoTracking().FirstOrDefaultAsync(i => i.InvoiceNo == invoiceNo, ct);
            var entry = new CustomerOrderPaymentEntry
            {
                SalesOrderNo = invoice?.SalesOrderNo ?? string.Empty,
                InvoiceNo = invoiceNo,
                AppliesToDocNo = invoiceNo,
                AccountNo = invoice?.CustomerNo ?? string.Empty,
                Amount = amount,
                PaymentMethodCode = paymentMethodCode,
                StoreId = storeId,
                StaffId = staffId,
                PaymentKind = "Invoice Payment",
                ShiftId = shiftId,
                DrawerId = drawerId,
                PostingDateTime = DateTime.UtcNow,
                SystemModifiedAt = DateTime.UtcNow,
            };

            var bcShift = await BcShiftForAsync(shiftId, ct);
            if (bcShift.Waiting)
            {
                entry.WaitingForShift = true;
                _db.CustomerOrderPaymentEntries.Add(entry);
                await _db.SaveChangesAsync(ct);
                await RecordCashOrderPaymentAsync(shiftId, drawerId, paymentMethodCode, amount, "Invoice Payment", invoiceNo, staffId, storeId, ct);
                return QueuedPaymentResult(invoiceNo, amount, PaymentWaitingForShiftInvoice);
            }

            var res = await _apiClient.PostInvoicePaymentAsync(await GetCompanyIdAsync(), invoiceNo, amount, paymentMethodCode,
                storeId, staffId, bcShift.Code, drawerId, ct);
            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                _logger.LogWarning("PayCustomerOrderInvoiceAsync error: {Error}", res.ErrorMessage);
                return JsonSerializer.Serialize(new { success = false, error = ReadableError(res.ErrorMessage, res.StatusCode, InvoicePaymentFailedMessage) }, JsonOptions);
            }

            entry.IsSynced = true;
            _db.CustomerOrderPaymentEntries.Add(entry);
            await _db.SaveChangesAsync(ct);
            await RecordCashOrderPaymentAsync(shiftId, drawerId, paymentMethodCode, amount, "Invoice Payment", invoiceNo, staffId, storeId, ct);
            await TrackOrderPaymentAsync(res.Data, "Invoice Payment", invoiceNo, amount, ct);
            return res.Data;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "PayCustomerOrderInvoiceAsync exception");
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Refuses any change to an order's lines once Business Central has shipped or invoiced any of its
    /// quantity, since recreating those lines locally would overstate what is posted against them.
    /// Null while the order still allows the change.
    /// </summary>
    private async Task<string?> RefusePostedOrderEditAsync(string orderNo, CancellationToken ct)
    {
        var fulfillment = ((await _db.CustomerOrderHeaders.AsNoTracking()
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct))?.FulfillmentStatus) ?? "";
        // The header status is compared trimmed and upper-cased, so "Partially Shipped" and "
        // shipped " match. A missing header gives an empty status and falls through to the line
        // checks.
        var normalized = fulfillment.Trim().ToUpperInvariant();
        if (normalized == "PARTIALLY INVOICED")
        {
            return JsonSerializer.Serialize(new { success = false, error = $"Order {orderNo} has already been partially invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }
        if (normalized == "PARTIALLY SHIPPED")
        {
            return JsonSerializer.Serialize(new { success = false, error = $"Order {orderNo} has already been partially shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }
        if (normalized == "SHIPPED")
        {
            return JsonSerializer.Serialize(new { success = false, error = $"Order {orderNo} has already been shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }
        // PAID is reported with the same invoiced message, since a paid order has been invoiced
        // first.
        if (normalized == "INVOICED" || normalized == "PAID")
        {
            return JsonSerializer.Serialize(new { success = false, error = $"Order {orderNo} has already been invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }

        var lines = await _db.CustomerOrderLines.AsNoTracking()
            .Where(l => l.SalesOrderNo == orderNo)
            .ToListAsync(ct);
        // Lines with zero or negative quantity and system lines are left out, so they never make
        // an order look shipped or invoiced.
        var salesLines = lines.Where(l => l.Quantity > 0 && !l.IsSystemLine).ToList();
        // A legacy row can predate the flag; it still counts as a sales line.
        if (salesLines.Count == 0)
        {
            // When every positive line carries the system flag, the fallback takes all of them, so
            // the check still has lines to judge.
            salesLines = lines.Where(l => l.Quantity > 0).ToList();
        }
        // The line quantities are checked after the header status, so an order whose header status
        // has not caught up with BC's postings is still refused on its lines. Invoicing is tested
        // before shipping, so an order that is both reports as invoiced.
        if (salesLines.Any(l => l.QtyInvoiced > 0))
        {
            var allInvoiced = salesLines.Count > 0 && salesLines.All(l => l.QtyInvoiced >= l.Quantity);
            // Partial versus full is judged only over the sales lines: every one must have
            // QtyInvoiced at least its Quantity. With lines of 5 and 3 where only the first is
            // invoiced, the order reads as partially invoiced.
            return JsonSerializer.Serialize(new { success = false, error = allInvoiced ? $"Order {orderNo} has already been invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment." : $"Order {orderNo} has already been partially invoiced, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }
        if (salesLines.Any(l => l.QtyShipped > 0))
        {
            var allShipped = salesLines.Count > 0 && salesLines.All(l => l.QtyShipped >= l.Quantity);
            return JsonSerializer.Serialize(new { success = false, error = allShipped ? $"Order {orderNo} has already been shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment." : $"Order {orderNo} has already been partially shipped, so its lines can't be changed at the till. You can still take payments and continue fulfillment." }, JsonOptions);
        }
        // No header and no lines also lands here, which lets the edit go ahead.
        return null;
    }

    /// <summary>
    /// Refuses a customer order when the store's order setup is incomplete; null when the order can go ahead.
    /// </summary>
    private async Task<string?> RefuseMissingOrderSetupAsync(string storeId, CancellationToken ct)
    {
        var store = await _db.Stores.AsNoTracking()
            .FirstOrDefaultAsync(s => s.Id == storeId, ct);

        var reason = OrderSetupError(store, storeId);
        if (reason is null)
        {
            return null;
        }

        _logger.LogInformation("Refused customer order for store {Store}: {Reason}", storeId, reason);
        return JsonSerializer.Serialize(new { success = false, error = reason }, JsonOptions);
    }

    /// <summary>
    /// The order's location, read from the local customer card, and null when it isn't set.
    /// Null matters — the order is left to inherit the store's location rather than being forced to a blank one.
    /// </summary>
    private async Task<string?> OrderLocationAsync(string? customerNo, CancellationToken ct)
    {
        if (string.IsNullOrWhiteSpace(customerNo))
        {
            return null;
        }

        var location = await _db.Customers.AsNoTracking()
            .Where(c => c.No == customerNo)
            .Select(c => c.LocationCode)
            .FirstOrDefaultAsync(ct);

        // A blank or whitespace location is turned into null as well, so it never overrides the
        // store's location.
        return string.IsNullOrWhiteSpace(location) ? null : location;
    }

    /// <summary>
    /// The location the store hands its customer orders out from: the store's own pickup location,
    /// falling back to the store's retail location.
    /// </summary>
    private async Task<string> PickupLocationAsync(string storeId, CancellationToken ct)
    {
        var store = await _db.Stores.AsNoTracking()
            .FirstOrDefaultAsync(s => s.Id == storeId, ct);

        if (store is null)
        {
            // An unknown store gives an empty location rather than null.
            return string.Empty;
        }

        // A whitespace-only pickup location counts as unset and falls back to the retail location.
        return string.IsNullOrWhiteSpace(store.CustomerOrderPickupLocation)
            ? store.LocationCode
            : store.CustomerOrderPickupLocation;
    }

    /// <summary>The item's base unit of measure, read from the local item card. Empty when the item isn't synced yet.</summary>
    private async Task<string> BaseUnitOfMeasureAsync(string itemNo, CancellationToken ct)
    {
        return await _db.Items.AsNoTracking()
            .Where(i => i.No == itemNo)
            .Select(i => i.BaseUnitOfMeasure)
            .FirstOrDefaultAsync(ct) ?? string.Empty;
    }

    /// <summary>
    /// Refuses a customer order when the store's deposit settling template or batch is missing;
    /// null when the setup is complete.
    /// </summary>
    private async Task<string?> RefuseMissingDepositSetupAsync(string storeId, bool isLayaway, decimal depositPct, CancellationToken ct)
    {
        var store = await _db.Stores.AsNoTracking()
            .FirstOrDefaultAsync(s => s.Id == storeId, ct);

        var reason = DepositSettlingSetupError(store, storeId, isLayaway, depositPct);
        if (reason is null)
        {
            return null;
        }

        _logger.LogInformation("Refused customer order for store {Store}: deposit settling template or batch is missing", storeId);
        return JsonSerializer.Serialize(new { success = false, error = reason }, JsonOptions);
    }

    /// <summary>
    /// The drawer a deposit or installment is banked into: the request's own drawer when it names one,
    /// otherwise the signed-in salesperson's assigned drawer.
    /// </summary>
    private async Task<string> ResolveDrawerIdAsync(JsonElement request, int staffId, CancellationToken ct)
    {
        // drawerId is used only when it is a JSON string; a number, null or missing property falls
        // back to the salesperson's drawer. A blank string also falls back.
        var drawerId = request.TryGetProperty("drawerId", out var drawer) && drawer.ValueKind == JsonValueKind.String ? drawer.GetString() ?? "" : "";
        if (!string.IsNullOrWhiteSpace(drawerId))
        {
            return drawerId;
        }
        return await _db.Staff.AsNoTracking()
            .Where(s => s.Id == staffId)
            .Select(s => s.Drawer)
            .FirstOrDefaultAsync(ct) ?? "";
    }

    private async Task<string?> RefuseCompletedOrderAsync(string? orderNo, CancellationToken ct)
    {
        // A blank order number is not refused here; other checks decide what to do with it.
        if (string.IsNullOrWhiteSpace(orderNo))
        {
            return null;
        }

        var header = await _db.CustomerOrderHeaders.AsNoTracking()
            .Include(h => h.Lines)
            .FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);

        // An order unknown on this till is let through; only one found and fully invoiced is
        // refused.
        if (header is null || !CustomerOrderStatuses.IsFullyInvoiced(header))
        {
            return null;
        }

        var reason = $"Order {header.SalesOrderNo} is already fully shipped and invoiced, so it can no longer be changed, shipped or invoiced.";
        _logger.LogInformation("Refused an operation on fully invoiced customer order {OrderNo}", orderNo);
        return JsonSerializer.Serialize(new { success = false, error = reason }, JsonOptions);
    }

    /// <summary>
    /// Empty strings, not nulls, stand for the missing shift, drawer and payment method.
    /// </summary>
    public Task<string> PostInstallmentAsync(string orderNo, decimal amount, CancellationToken ct = default)
        => PostInstallmentAsync(orderNo, amount, string.Empty, string.Empty, string.Empty, ct);

    public Task<string> PostInstallmentAsync(string orderNo, decimal amount, string? shiftId, string? drawerId, CancellationToken ct = default)
        => PostInstallmentAsync(orderNo, amount, shiftId, drawerId, string.Empty, ct);

    public async Task<string> PostInstallmentAsync(string orderNo, decimal amount, string? shiftId, string? drawerId, string? paymentMethodCode, CancellationToken ct = default)
    {
        try
        {
            // The unsynced check runs before the amount check, so an order not yet in BC is
            // refused before its balance is read.
            var unsyncedError = await RefuseUnsyncedOrderAsync(orderNo, ct);
            if (unsyncedError is not null)
            {
                return unsyncedError;
            }

            var rejection = await RefuseOrderPaymentAsync("Installment", orderNo, amount, ct);
            if (rejection is not null)
            {
                return JsonSerializer.Serialize(new { success = false, error = rejection }, JsonOptions);
            }

            var bcShift = await BcShiftForAsync(shiftId, ct);
            if (bcShift.Waiting)
            {
                // The till's own shift has not been brought into Business Central yet. Recording it
                // there would be refused with a message nobody can act on, so the installment is kept
                // on this till and posted the moment the shift reaches BC - never lost.
                await AddInstallmentEntryAsync(orderNo, amount, shiftId, drawerId, paymentMethodCode, synced: false, ct);
                // The queued installment is recorded in the cash drawer now, because the cash has
                // been taken at the till even though BC has not seen it.
                await RecordCashOrderPaymentAsync(shiftId, drawerId, paymentMethodCode, amount, "Installment", orderNo, 0, string.Empty, ct);
                // A queued payment is reported as success with waiting set, so the page does not
                // ask for the cash again.
                return QueuedPaymentResult(orderNo, amount, PaymentWaitingForShiftInstallment);
            }

            var companyId = await GetCompanyIdAsync();
            var res = await _apiClient.PostCustomerOrderInstallmentAsync(companyId, orderNo, amount, bcShift.Code, drawerId ?? string.Empty, paymentMethodCode ?? string.Empty, ct);
            // A successful call with an empty body is still treated as a failure, since there is
            // nothing to fold back or track.
            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                var error = ReadableError(res.ErrorMessage, res.StatusCode, InstallmentFailedMessage);
                _logger.LogWarning("PostInstallmentAsync error: {Error}", res.ErrorMessage);
                return JsonSerializer.Serialize(new { success = false, error }, JsonOptions);
            }
            // Failing to update the local header does not undo the payment: BC has already
            // accepted it, so the entry and the cash are still recorded below.
            try
            {
                using var doc = JsonDocument.Parse(res.Data);
                await ApplyInstallmentLocallyAsync(orderNo, doc.RootElement, ct);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to update local installment for order {OrderNo}", orderNo);
            }
            // These steps run only after BC accepted the payment, and the entry is marked as
            // posted so it is not sent again.
            await AddInstallmentEntryAsync(orderNo, amount, shiftId, drawerId, paymentMethodCode, synced: true, ct);
            await RecordCashOrderPaymentAsync(shiftId, drawerId, paymentMethodCode, amount, "Installment", orderNo, 0, string.Empty, ct);
            await TrackOrderPaymentAsync(res.Data, "Installment", orderNo, amount, ct);
            return res.Data;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "PostInstallmentAsync exception");
            // Any exception is returned as a failure in the same JSON shape as a refusal, so the
            // page has one format to read.
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Reports why an order cannot be settled, or null when it can, for the order screen's gate.
    /// It is the bare setup part of the same check PostInstallmentAsync makes, so the screen and
    /// the server never disagree on whether a payment would be allowed.
    /// </summary>
    public async Task<string?> InstallmentSettlingErrorAsync(string orderNo, CancellationToken ct = default)
    {
        var storeId = await _db.CustomerOrderHeaders.AsNoTracking()
            .Where(h => h.SalesOrderNo == orderNo)
            .Select(h => h.StoreId)
            .FirstOrDefaultAsync(ct);

        // An order unknown on this till, or with no store, is not refused here.
        if (string.IsNullOrWhiteSpace(storeId))
        {
            return null;
        }

        var store = await _db.Stores.AsNoTracking()
            .FirstOrDefaultAsync(s => s.Id == storeId, ct);

        if (store is null)
        {
            return $"The customer order setup of store {storeId} could not be read on this till. Sync the store settings, then try again.";
        }

        // The check is done as a layaway with no deposit percentage, which is the installment
        // case.
        return DepositSettlingSetupError(store, storeId, isLayaway: true, depositPct: 0m);
    }

    /// <summary>
    /// Accepts a customer order in Business Central, which reserves the stock.
    /// The response carries the order's new fulfillment status, which is written back locally
    /// so the sales persons see the change right away.
    /// </summary>
    public async Task<string> AcceptCustomerOrderAsync(string orderNo, CancellationToken ct = default)
    {
        try
        {
            var unsyncedError = await RefuseUnsyncedOrderAsync(orderNo, ct);
            if (unsyncedError is not null)
            {
                return unsyncedError;
            }

            var companyId = await GetCompanyIdAsync();
            var res = await _apiClient.AcceptCustomerOrderAsync(companyId, orderNo, ct);
            if (!res.Success || string.IsNullOrEmpty(res.Data))
            {
                return JsonSerializer.Serialize(new { success = false, error = ReadableError(res.ErrorMessage, res.StatusCode, AcceptFailedMessage) }, JsonOptions);
            }
            // A body that is not valid JSON throws here and is reported as a failure, even though
            // BC has already accepted the order.
            using var doc = JsonDocument.Parse(res.Data);
            var header = await _db.CustomerOrderHeaders.FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
            if (header is not null)
            {
                // The local status changes only when BC returns a string status; any other shape
                // leaves the header as it was.
                if (doc.RootElement.TryGetProperty("fulfillmentStatus", out var fulfillmentStatus) && fulfillmentStatus.ValueKind == JsonValueKind.String)
                {
                    header.FulfillmentStatus = CustomerOrderStatuses.FromBusinessCentral(fulfillmentStatus.GetString());
                    header.SystemModifiedAt = DateTime.UtcNow;
                    await _db.SaveChangesAsync(ct);
                }
            }
            return res.Data;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "AcceptCustomerOrderAsync exception");
            return JsonSerializer.Serialize(new { success = false, error = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// The local commercial safety net for a customer order payment. BC still posts the money, but the
    /// register refuses, before asking, an amount the order cannot absorb - so a fast double tap or a stale
    /// screen cannot overstate the order's prepayment. Precision is read from the local rounding setup.
    /// </summary>
    public async Task<string?> RefuseOrderPaymentAsync(string paymentKind, string documentNo, decimal amount, CancellationToken ct = default)
    {
        var precision = await PosRounding.AmountPrecisionAsync(_db, ct);

        if (string.Equals(paymentKind, "Invoice Payment", StringComparison.OrdinalIgnoreCase))
        {
            var invoice = await _db.CustomerOrderInvoices.AsNoTracking()
                .FirstOrDefaultAsync(i => i.InvoiceNo == documentNo, ct);
            // An invoice unknown on this till is not refused locally, and BC decides.
            if (invoice is null)
            {
                return null;
            }

            var payments = await _db.CustomerOrderPaymentEntries.AsNoTracking()
                .Where(p => p.InvoiceNo == documentNo).ToListAsync(ct);

            // The open amount is the invoice less the payments already recorded against it on this
            // till.
            return OrderPaymentRules.RefuseInvoicePayment(invoice, CustomerOrderStateCalculator.InvoiceOpenAmount(invoice, payments), amount, precision);
        }

        var order = await _db.CustomerOrderHeaders.AsNoTracking()
            .Include(h => h.Lines)
            .FirstOrDefaultAsync(h => h.SalesOrderNo == documentNo, ct);
        // An order unknown on this till is not refused locally.
        if (order is null)
        {
            return null;
        }

        // Missing settling setup is refused before the balance is worked out, so the message names
        // the setup rather than the amount.
        var refusal = await InstallmentSettlingErrorAsync(documentNo, ct);
        if (refusal is not null)
        {
            return refusal;
        }

        var state = await CustomerOrderStateCalculator.DeriveAsync(_db, order, ct);

        return OrderPaymentRules.RefuseInstallment(order, state.Balance, amount, precision);
    }

    /// <summary>
    /// Records an order payment that reached Business Central as a staged operation, keyed by the payment id
    /// BC returned, so its posting outcome can be tracked. Never blocks the request.
    /// </summary>
    private async Task TrackOrderPaymentAsync(string response, string paymentKind, string documentNo, decimal amount, CancellationToken ct)
    {
        try
        {
            // An empty response, a non-object body or a missing or non-GUID payment id is skipped
            // without tracking; a parse error is only logged.
            if (string.IsNullOrEmpty(response))
            {
                return;
            }

            using var doc = JsonDocument.Parse(response);
            if (doc.RootElement.ValueKind != JsonValueKind.Object
                || !doc.RootElement.TryGetProperty(PaymentIdKey, out var id)
                || id.ValueKind != JsonValueKind.String
                || !Guid.TryParse(id.GetString(), out var paymentId))
            {
                return;
            }

            await Sync.StagedOperations.RecordAsync(_db, "OrderPayment", paymentKind, paymentId, documentNo, amount, ct);
        }
        catch (Exception ex)
        {
            // A tracking failure is only logged, because the payment has already posted in BC.
            _logger.LogWarning(ex, "Could not track the {Kind} for {Document} for its Business Central posting outcome", paymentKind, documentNo);
        }
    }

    /// <summary>
    /// The text a successful-but-queued payment hands back to the page. The payment is recorded on this till
    /// and sent when the shift reaches Business Central, so it must never read as a failure: the salesman would
    /// take the cash again believing the first attempt had vanished.
    /// </summary>
    private static string QueuedPaymentResult(string documentNo, decimal amount, string message)
    {
        return JsonSerializer.Serialize(new { success = true, waiting = true, salesOrderNo = documentNo, amount, message }, JsonOptions);
    }

    /// <summary>Folds a BC order payment response back into the local header for reporting.</summary>
    private async Task ApplyInstallmentLocallyAsync(string orderNo, JsonElement result, CancellationToken ct)
    {
        var header = await _db.CustomerOrderHeaders.FirstOrDefaultAsync(h => h.SalesOrderNo == orderNo, ct);
        if (header is null)
        {
            return;
        }
        // Each field is updated only when BC returns it as a number, so a missing field keeps its
        // last value. The modified time is still bumped.
        if (result.ValueKind == JsonValueKind.Object
            && result.TryGetProperty("prepaymentAmountInvoiced", out var invoiced) && invoiced.ValueKind == JsonValueKind.Number)
        {
            header.PrepaymentAmountInvoiced = invoiced.GetDecimal();
        }
        if (result.ValueKind == JsonValueKind.Object
            && result.TryGetProperty("balanceDue", out var balance) && balance.ValueKind == JsonValueKind.Number)
        {
            header.BalanceDue = balance.GetDecimal();
        }
        header.SystemModifiedAt = DateTime.UtcNow;
        await _db.SaveChangesAsync(ct);
    }
}
