/*
 * Sends the till's customer, ship-to, device, sync-detail, stock and customer-order calls to BC
 * over two private senders. SendEntityAsync POSTs or PATCHes one JSON row to a company-scoped path
 * and reads the reply as a type. PostRawActionAsync posts a payload, serialised to JSON text and
 * wrapped, to a named action and returns the unwrapped answer as text. PostActionAsync adds typed
 * parsing on top of the raw action, and Flag reduces any result to a success flag. Both senders
 * load configuration and a token before sending, and they return HTTP failures and request
 * exceptions as unsuccessful results.
 */
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using BRARATIA.App.Services.Sync;

namespace BRARATIA.App.Services;

/// <summary>
/// Rest of the client: customers, ship-to addresses, device registry, sync-session detail, store
/// stock and the customer-order actions, each after one of the two patterns of the other pieces:
/// an entity set of the till's API, or an OData action taking one <c>payload</c> JSON text.
/// </summary>
public partial class BcApiClient
{
    /// <summary>
    /// Service prefixes; an action name is the prefix, an underscore and the operation, e.g.
    /// "DLCPosCustomerOrder_createOrder".
    /// </summary>
    private const string CustomerIngestService = "DLCPosCustomerIngest";
    private const string CustomerOrderService = "DLCPosCustomerOrder";

    #region Entity sets

    /// <summary>
    /// Only the fields picked by CustomerBody are sent, not the whole DTO.
    /// </summary>
    public Task<BcApiResult<BcCustomerDto>> CreateCustomerAsync(string companyId, BcCustomerDto customer, CancellationToken ct = default)
        => SendEntityAsync<BcCustomerDto>(HttpMethod.Post, companyId, "posCustomers", CustomerBody(customer), ct);

    /// <summary>
    /// The row is addressed by its systemId in the path, and SendEntityAsync adds If-Match: * for
    /// PATCH, so the update applies whatever version the server holds.
    /// </summary>
    public Task<BcApiResult<BcCustomerDto>> UpdateCustomerAsync(string companyId, Guid systemId, BcCustomerDto customer, CancellationToken ct = default)
        => SendEntityAsync<BcCustomerDto>(HttpMethod.Patch, companyId, $"posCustomers({systemId})", CustomerBody(customer), ct);

    /// <summary>
    /// The filter is an exact-match OData expression built by FilterEq, appended to the entity set
    /// path as a query string.
    /// </summary>
    public Task<BcApiResult<IReadOnlyList<BcCustomerDto>>> SearchCustomersAsync(string companyId, string filterField, string filterValue, CancellationToken ct = default)
        => GetSolreliaListAsync<BcCustomerDto>(companyId, "posCustomers" + FilterEq(filterField, filterValue), ct);

    /// <summary>
    /// Unlike customers, the ship-to DTO is serialised as it stands rather than through a
    /// field-picking body.
    /// </summary>
    public Task<BcApiResult<BcShipToAddressDto>> CreateShipToAddressAsync(string companyId, BcShipToAddressDto shipTo, CancellationToken ct = default)
        => SendEntityAsync<BcShipToAddressDto>(HttpMethod.Post, companyId, "posCustomerShipTo", shipTo, ct);

    public Task<BcApiResult<IReadOnlyList<BcShipToAddressDto>>> GetShipToAddressesAsync(string companyId, string customerNo, CancellationToken ct = default)
        => GetSolreliaListAsync<BcShipToAddressDto>(companyId, "posCustomerShipTo" + FilterEq("customerNo", customerNo), ct);

    /// <summary>
    /// A null device name is sent as an empty string, and selfRegistered is always true.
    /// </summary>
    public Task<BcApiResult<BcDeviceRegistrationDto>> RegisterDeviceAsync(string companyId, string deviceId, string? deviceName, string appVersion, CancellationToken ct = default)
        => SendEntityAsync<BcDeviceRegistrationDto>(HttpMethod.Post, companyId, "deviceRegisters",
            new { deviceId, deviceName = deviceName ?? string.Empty, appVersion, selfRegistered = true }, ct);

    /// <summary>
    /// The heartbeat stamps the current UTC time in round-trip "o" format; the reply is read as a
    /// JsonElement and then reduced by Flag to a success flag.
    /// </summary>
    public async Task<BcApiResult<bool>> SendDeviceHeartbeatAsync(string companyId, Guid deviceSystemId, int queueDepth, string appVersion, CancellationToken ct = default)
        => Flag(await SendEntityAsync<JsonElement>(HttpMethod.Patch, companyId, $"deviceRegisters({deviceSystemId})",
            new { lastSeenDateTime = DateTime.UtcNow.ToString("o"), appVersion, queueDepth }, ct));

    /// <summary>
    /// Both times are converted to UTC before "o" formatting, so a local start time is sent with a
    /// trailing Z; a null ErrorText is sent as an empty string.
    /// </summary>
    public async Task<BcApiResult<bool>> ReportSyncSessionDetailAsync(string companyId, BcSyncSessionDetailReport detail, CancellationToken ct = default)
        => Flag(await SendEntityAsync<JsonElement>(HttpMethod.Post, companyId, "syncSessionDetails", new
        {
            sessionNo = detail.SessionNo,
            lineNo = detail.LineNo,
            entitySet = detail.EntitySet,
            sequence = detail.Sequence,
            batchSize = detail.BatchSize,
            rowsCreated = detail.RowsCreated,
            rowsUpdated = detail.RowsUpdated,
            rowsSkipped = detail.RowsSkipped,
            startedDateTime = detail.StartedDateTime.ToUniversalTime().ToString("o"),
            endedDateTime = detail.EndedDateTime.ToUniversalTime().ToString("o"),
            success = detail.Success,
            errorText = detail.ErrorText ?? string.Empty
        }, ct));

    /// <summary>
    /// Creates the order, then each line under the number BC gave it; the first failure ends the
    /// call with that failure.
    /// </summary>
    public async Task<BcApiResult<TransferOrderDto>> CreateTransferOrderViaActionAsync(
        string companyId, CreateTransferOrderDto order, List<CreateTransferOrderLineDto> lines, CancellationToken ct = default)
    {
        // The header goes first. If it failed, or succeeded without a document number, that result
        // is returned unchanged and no lines are sent.
        var created = await CreateTransferOrderAsync(companyId, order, ct);
        if (!created.Success || string.IsNullOrWhiteSpace(created.Data?.No))
            return created;

        foreach (var line in lines)
        {
            // This writes the BC number into the caller's own line objects, so they keep
            // DocumentNo after the call.
            line.DocumentNo = created.Data.No;
            var added = await CreateTransferOrderLineAsync(companyId, line, ct);
            // Lines are sent one at a time in list order. On the first refusal, the header and any
            // lines already added stay in BC, and the result carries that line's status code, its
            // reference and a message naming the order and the item.
            if (!added.Success)
                return new()
                {
                    Success = false,
                    StatusCode = added.StatusCode,
                    AccessDenied = added.AccessDenied,
                    ReferenceId = added.ReferenceId,
                    ErrorMessage = $"Transfer order {created.Data.No} was created, but its line {line.ItemNo} was refused: {added.ErrorMessage}"
                };
        }
        // On success the header result is returned; the line responses are not part of it.
        return created;
    }

    /// <summary>
    /// This body is shared by the entity calls and the ingest actions, so all of them send the same
    /// nine camelCase fields.
    /// </summary>
    private static object CustomerBody(BcCustomerDto c) => new
    {
        name = c.Name,
        address = c.Address,
        city = c.City,
        postCode = c.PostCode,
        countryRegionCode = c.CountryRegionCode,
        phoneNo = c.PhoneNo,
        email = c.Email,
        vatRegistrationNo = c.VatRegistrationNo,
        locationCode = c.LocationCode,
    };

    /// <summary>
    /// Single quotes are doubled as OData string literals need, then the whole expression is
    /// percent-encoded. For example, field "name" with value "O'Neil" becomes name eq 'O''Neil'
    /// before encoding, with spaces sent as %20.
    /// </summary>
    private static string FilterEq(string field, string value) =>
        "?$filter=" + Uri.EscapeDataString($"{field} eq '{value.Replace("'", "''")}'");

    /// <summary>
    /// Data mirrors Success, so callers get true only for a successful call, and the error fields
    /// are copied through unchanged.
    /// </summary>
    private static BcApiResult<bool> Flag<T>(BcApiResult<T> result) => new()
    {
        Success = result.Success,
        Data = result.Success,
        StatusCode = result.StatusCode,
        ErrorMessage = result.ErrorMessage,
        AccessDenied = result.AccessDenied,
        ReferenceId = result.ReferenceId
    };

    /// <summary>
    /// POST or PATCH (unconditional, <c>If-Match: *</c>) of one row of a company-scoped entity
    /// set; the answer is read as <typeparamref name="T"/>.
    /// </summary>
    private async Task<BcApiResult<T>> SendEntityAsync<T>(HttpMethod method, string companyId, string path, object body, CancellationToken ct)
    {
        // Without configuration, the call fails before any request with no status code; without a
        // token, it fails with 401.
        var config = await _configService.LoadAsync();
        if (config is null) return new() { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();
        if (token is null) return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var url = BuildSolreliaUrl(config, companyId, path);
        try
        {
            using var request = new HttpRequestMessage(method, url)
            {
                Content = new StringContent(JsonSerializer.Serialize(body, JsonOptions), Encoding.UTF8, "application/json")
            };
            // The bearer token is set per request rather than on a shared client header.
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            // If-Match: * makes the PATCH unconditional, so no ETag needs to be read first.
            if (method == HttpMethod.Patch) request.Headers.Add("If-Match", "*");

            using var response = await SendAuthorizedAsync(request, ct);
            // The body is read before the status check so that an error result can include the
            // server's text.
            var responseBody = await response.Content.ReadAsStringAsync(ct);
            if (!response.IsSuccessStatusCode)
            {
                var status = (int)response.StatusCode;
                // The message names the method and path, e.g. "PATCH 'deviceRegisters(...)'
                // failed: HTTP 404." followed by the body.
                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"{method} '{path}' failed: HTTP {status}. {responseBody}"
                };
            }

            // An empty or whitespace body still counts as success, with Data left at default(T),
            // which is null for reference types.
            return new()
            {
                Success = true,
                Data = string.IsNullOrWhiteSpace(responseBody) ? default : JsonSerializer.Deserialize<T>(responseBody, JsonOptions)
            };
        }
        catch (Exception ex)
        {
            // Any exception thrown while building, sending, reading or deserialising, including a
            // JsonException from an unexpected reply, ends up here.
            return BcApiResult<T>.Failure(ex);
        }
    }

    #endregion

    #region OData actions

    /// <summary>
    /// This action and the two staging actions below take the same clientKey and customer body, and
    /// differ in the action name and in a template code or customer number.
    /// </summary>
    public Task<BcApiResult<CustomerCreateIngestResult>> CreateCustomerViaIngestAsync(string companyId, Guid clientKey, string customerTemplateCode, BcCustomerDto customer, CancellationToken ct = default)
        => PostActionAsync<CustomerCreateIngestResult>(companyId, CustomerIngestService + "_createCustomer",
            new { clientKey, customerTemplateCode, customer = CustomerBody(customer) }, ct);

    public Task<BcApiResult<CustomerCreateIngestResult>> StageCustomerCreateAsync(string companyId, Guid clientKey, string customerTemplateCode, BcCustomerDto customer, CancellationToken ct = default)
        => PostActionAsync<CustomerCreateIngestResult>(companyId, CustomerIngestService + "_stageCustomerCreate",
            new { clientKey, customerTemplateCode, customer = CustomerBody(customer) }, ct);

    public Task<BcApiResult<CustomerCreateIngestResult>> StageCustomerUpdateAsync(string companyId, Guid clientKey, string customerNo, BcCustomerDto customer, CancellationToken ct = default)
        => PostActionAsync<CustomerCreateIngestResult>(companyId, CustomerIngestService + "_stageCustomerUpdate",
            new { clientKey, customerNo, customer = CustomerBody(customer) }, ct);

    /// <summary>
    /// This action name is written out in full rather than built from a prefix constant.
    /// </summary>
    public Task<BcApiResult<ShipToCreateIngestResult>> CreateShipToViaIngestAsync(string companyId, Guid clientKey, BcShipToAddressDto shipTo, CancellationToken ct = default)
        => PostActionAsync<ShipToCreateIngestResult>(companyId, "DLCPosShipToIngest_createShipTo",
            new { clientKey, shipTo }, ct);

    /// <summary>
    /// The raw actions return the action's JSON text unparsed, and the caller interprets it.
    /// </summary>
    public Task<BcApiResult<string>> GetStoreStockAsync(string companyId, string locationCode, CancellationToken ct = default)
        => PostRawActionAsync(companyId, "DLCInventoryLookup_getStoreStock", new { locationCode }, ct);

    public Task<BcApiResult<string>> GetOrderReceiptStatusAsync(string companyId, string storeId, IReadOnlyCollection<string> receiptNos, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_getOrderReceiptStatus", new { storeId, receiptNos }, ct);

    /// <summary>
    /// The caller's JSON text is parsed into an object here and serialised again inside the payload
    /// wrapper.
    /// </summary>
    public Task<BcApiResult<string>> CreateCustomerOrderAsync(string companyId, string jsonText, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_createOrder", ObjectOf(jsonText), ct);

    public Task<BcApiResult<string>> UpdateCustomerOrderAsync(string companyId, string orderNo, string jsonText, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_updateOrder", WithOrderNo(jsonText, orderNo), ct);

    public Task<BcApiResult<string>> CancelCustomerOrderAsync(string companyId, string orderNo, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_cancelOrder", new { orderNo }, ct);

    public Task<BcApiResult<string>> AcceptCustomerOrderAsync(string companyId, string orderNo, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_acceptOrder", new { orderNo }, ct);

    public Task<BcApiResult<string>> GetCustomerOrderDetailsAsync(string companyId, string orderNo, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_getOrderDetails", new { orderNo }, ct);

    public Task<BcApiResult<string>> GetCustomerOrdersAsync(string companyId, string storeId, int staffId, string searchQuery, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_getOrders", new { storeId, staffId, searchQuery }, ct);

    /// <summary>
    /// This overload sends a staffId of 0.
    /// </summary>
    public Task<BcApiResult<string>> GetCustomerOrdersAsync(string companyId, string storeId, string searchQuery, CancellationToken ct = default)
        => GetCustomerOrdersAsync(companyId, storeId, 0, searchQuery, ct);

    public Task<BcApiResult<string>> ShipCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_shipLines", WithOrderNo(linesJson, orderNo), ct);

    public Task<BcApiResult<string>> InvoiceCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_invoiceLines", WithOrderNo(linesJson, orderNo), ct);

    public Task<BcApiResult<string>> ShipAndInvoiceCustomerOrderLinesAsync(string companyId, string orderNo, string linesJson, CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_shipAndInvoiceLines", WithOrderNo(linesJson, orderNo), ct);

    /// <summary>
    /// The optional shift, drawer and payment method values go out as empty strings when omitted,
    /// and the installment amount is sent under the name "amount".
    /// </summary>
    public Task<BcApiResult<string>> PostCustomerOrderInstallmentAsync(string companyId, string orderNo, decimal installmentAmt, string shiftNo = "", string drawerId = "", string paymentMethodCode = "", CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_postInstallment",
            new { orderNo, amount = installmentAmt, shiftNo, drawerId, paymentMethodCode }, ct);

    public Task<BcApiResult<string>> PostInvoicePaymentAsync(string companyId, string invoiceNo, decimal amount, string paymentMethodCode, string storeId, int staffId, string shiftNo = "", string drawerId = "", CancellationToken ct = default)
        => PostRawActionAsync(companyId, CustomerOrderService + "_postInvoicePayment",
            new { invoiceNo, amount, paymentMethodCode, storeId, staffId, shiftNo, drawerId }, ct);

    /// <summary>The caller's JSON object with orderNo added.</summary>
    private static JsonObject WithOrderNo(string jsonText, string orderNo)
    {
        // The order number is set after parsing, so it replaces any orderNo already in the
        // caller's JSON. For example, "[{...}]" with "SO1" becomes
        // {"lines":[{...}],"orderNo":"SO1"}.
        var node = ObjectOf(jsonText);
        node["orderNo"] = orderNo;
        return node;
    }

    /// <summary>
    /// The caller's JSON object; an empty text is an empty object, and a bare array (the lines of a
    /// ship or invoice request) becomes the object's <c>lines</c>.
    /// </summary>
    private static JsonObject ObjectOf(string jsonText) => string.IsNullOrWhiteSpace(jsonText)
        ? new JsonObject()
        : JsonNode.Parse(jsonText) switch
        {
            JsonArray lines => new JsonObject { ["lines"] = lines },
            var node => node!.AsObject(),
        };

    /// <summary>
    /// Typed actions reuse the raw sender and then parse its text, so transport and HTTP failures
    /// look the same for raw and typed calls.
    /// </summary>
    private async Task<BcApiResult<T>> PostActionAsync<T>(string companyId, string action, object payload, CancellationToken ct)
    {
        var raw = await PostRawActionAsync(companyId, action, payload, ct);
        // The failure is copied field by field because the result's type argument changes from
        // string to T.
        if (!raw.Success)
            return new()
            {
                Success = false,
                StatusCode = raw.StatusCode,
                ErrorMessage = raw.ErrorMessage,
                AccessDenied = raw.AccessDenied,
                ReferenceId = raw.ReferenceId
            };
        try
        {
            // If the text deserialises to null (the JSON literal null, for example), that is
            // reported the same way as unparseable text.
            var data = JsonSerializer.Deserialize<T>(raw.Data!, JsonOptions);
            return data is null
                ? new() { Success = false, ErrorMessage = $"Unparseable response: {raw.Data}" }
                : new() { Success = true, Data = data };
        }
        catch (JsonException)
        {
            // Only JsonException is caught here, and the raw text is put in the message so the
            // reply can be seen.
            return new() { Success = false, ErrorMessage = $"Unparseable response: {raw.Data}" };
        }
    }

    /// <summary>
    /// POSTs <c>{"payload":"&lt;json&gt;"}</c> to the action and returns the action's own JSON
    /// text: the <c>value</c> of the OData wrapper, or the body when there is none.
    /// </summary>
    private async Task<BcApiResult<string>> PostRawActionAsync(string companyId, string action, object? payload, CancellationToken ct)
    {
        var config = await _configService.LoadAsync();
        if (config is null) return new() { Success = false, ErrorMessage = "Not configured" };

        var token = await _authService.GetAccessTokenAsync();
        if (token is null) return new() { Success = false, StatusCode = 401, ErrorMessage = "Not signed in" };

        var url = BuildODataActionUrl(config, action, companyId);
        // The payload is serialised twice: first to JSON text, then as a string inside the
        // wrapper, so the action receives it as one escaped string. For example, {"orderNo":"SO1"}
        // travels as "{\"orderNo\":\"SO1\"}".
        var wrapper = JsonSerializer.Serialize(new ODataActionParams(JsonSerializer.Serialize(payload, JsonOptions)), JsonOptions);
        try
        {
            using var request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(wrapper, Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

            using var response = await SendAuthorizedAsync(request, ct);
            var body = await response.Content.ReadAsStringAsync(ct);
            // As with entity calls, a non-success status becomes a failed result whose message
            // holds the action name, the status and the body.
            if (!response.IsSuccessStatusCode)
            {
                var status = (int)response.StatusCode;
                return new()
                {
                    Success = false,
                    StatusCode = status,
                    ErrorMessage = $"{action} failed: HTTP {status}. {body}"
                };
            }
            // A successful body is unwrapped to the action's own return text before it reaches any
            // caller.
            return new() { Success = true, Data = UnwrapActionValue(body) };
        }
        catch (Exception ex)
        {
            return BcApiResult<string>.Failure(ex);
        }
    }

    /// <summary>
    /// If the body parses and has a non-null value, that value is returned. A body with no value,
    /// or one that is not JSON at all, is returned as it stands, so unwrapping never fails.
    /// </summary>
    private static string UnwrapActionValue(string body)
    {
        try
        {
            return JsonSerializer.Deserialize<ODataActionResult>(body, JsonOptions)?.Value ?? body;
        }
        catch (JsonException)
        {
            return body;
        }
    }

    #endregion
}
