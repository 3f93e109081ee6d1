// Stand-in for the ERP the till talks to (Business Central, a whole host program): a plain HTTP
// server on 127.0.0.1 that lets the till's own code run. It serves the routes the till's client
// builds (B = the till's BusinessCentral.BaseUrl, E = its environment name):
//   B/E/api/<version>/companies, B/E/api/<version>/companies(<id>)/companyInformation
//   B/E/api/braratia/pos/v1.0/companies(<id>)/<set>[(<systemId>)]   and   .../v1.0/$batch
//   B/E/ODataV4/<action>?company=<id>
// Its data comes from a JSON file (set name -> rows); it accepts only the bearer token it was
// started with, which the sign-in stand-in hands to the till.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ErpStandIn;

/// <summary>One request as the stand-in handles it, whether it came over HTTP or inside a $batch.</summary>
public sealed record ErpRequest(string Method, string Path, string Query, string? Prefer, string Body);

/// <summary>One answer: HTTP status, JSON body (null for none) and extra headers.</summary>
public sealed record ErpResponse(int Status, JsonNode? Body, IReadOnlyDictionary<string, string>? Headers = null);

public sealed partial class ErpServer : IDisposable
{
    private const string CustomApi = "api/braratia/pos/v1.0";
    private const int DefaultPageSize = 20000;

    private readonly WebApplication _app;

    /// <summary>http://127.0.0.1:PORT - what the till's BusinessCentral.BaseUrl is set to.</summary>
    public string BaseUrl { get; private set; } = "";

    /// <summary>The one bearer token this ERP accepts.</summary>
    public string AcceptedToken { get; }

    public ErpData Data { get; }

    private ErpServer(WebApplication app, ErpData data, string token)
    {
        _app = app;
        Data = data;
        AcceptedToken = token;
    }

    /// <summary>
    /// Starts the stand-in on 127.0.0.1:<paramref name="port"/> (0 = a free port) with the tables in
    /// <paramref name="dataFile"/>. <paramref name="token"/> is the bearer token it accepts; a new
    /// random one when null.
    /// </summary>
    public static ErpServer Start(string dataFile, int port = 0, string? token = null)
    {
        var data = ErpData.Load(dataFile);
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(o => o.Listen(IPAddress.Loopback, port));
        var app = builder.Build();
        var server = new ErpServer(app, data, token ?? Guid.NewGuid().ToString("N"));
        app.Run(server.HandleAsync);
        app.StartAsync().GetAwaiter().GetResult();
        var address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        server.BaseUrl = address.Replace("localhost", "127.0.0.1").TrimEnd('/');
        return server;
    }

    /// <summary>Completes when the server stops (Stop, Ctrl+C or SIGTERM).</summary>
    public Task Stopped => _app.WaitForShutdownAsync();

    public void Stop() => _app.StopAsync().GetAwaiter().GetResult();

    public void Dispose()
    {
        Stop();
        ((IDisposable)_app).Dispose();
    }

    private async Task HandleAsync(HttpContext ctx)
    {
        ErpResponse answer;
        // Only the one token the server was started with is accepted, compared as plain text;
        // Business Central instead validates Microsoft Entra ID access tokens, so any other
        // valid-looking token gets this 401 here.
        if (ctx.Request.Headers.Authorization.ToString() != "Bearer " + AcceptedToken)
        {
            ctx.Response.Headers.WWWAuthenticate = "Bearer";
            answer = Error(401, "Authentication_InvalidCredentials", "The credentials provided are incorrect");
        }
        else
        {
            string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
            var request = new ErpRequest(ctx.Request.Method, ctx.Request.Path.Value ?? "/",
                ctx.Request.QueryString.Value?.TrimStart('?') ?? "", ctx.Request.Headers["Prefer"].FirstOrDefault(), body);
            lock (Data.Gate)
                answer = Dispatch(request);
        }

        ctx.Response.StatusCode = answer.Status;
        foreach (var (name, value) in answer.Headers ?? new Dictionary<string, string>())
            ctx.Response.Headers[name] = value;
        if (answer.Body is not null)
        {
            ctx.Response.ContentType = "application/json; odata.metadata=minimal";
            await ctx.Response.WriteAsync(answer.Body.ToJsonString());
        }
    }

    /// <summary>Routes one request (path relative to the server root) to the set, action or batch it names.</summary>
    public ErpResponse Dispatch(ErpRequest request)
    {
        try
        {
            var segments = request.Path.Trim('/').Split('/');
            if (segments.Length >= 3 && segments[1] == "ODataV4" && request.Method == "POST")
                return RunAction(segments[2], QueryValue(request.Query, "company"), request.Body);

            var apiPath = string.Join('/', segments.Skip(1));
            if (apiPath == CustomApi + "/$batch" && request.Method == "POST")
                return Batch(request, "/" + segments[0] + "/" + CustomApi + "/");
            if (apiPath.StartsWith(CustomApi + "/", StringComparison.Ordinal))
                return CompanyScoped(request, segments.Skip(5).ToArray(), standard: false);
            // The stub's standard API serves only the companies list and companyInformation, and
            // every other standard path gets a 404. Business Central serves many more standard
            // entities, such as customers and items, under the same API route.
            if (segments.Length >= 4 && segments[1] == "api")
                return segments.Length == 4 && segments[3] == "companies"
                    ? Query(request, "companies", Data.Set("companies"))
                    : CompanyScoped(request, segments.Skip(3).ToArray(), standard: true);
            return NotFound(request.Path);
        }
        catch (FormatException ex)
        {
            return Error(400, "BadRequest", ex.Message);
        }
        catch (System.Text.Json.JsonException ex)
        {
            return Error(400, "BadRequest_InvalidRequestBody", ex.Message);
        }
    }

    private ErpResponse CompanyScoped(ErpRequest request, string[] rest, bool standard)
    {
        if (rest.Length != 2 || ParenKey(rest[0], "companies") is not { } companyId)
            return NotFound(request.Path);
        if (Data.Find("companies", "id", companyId) is null)
            return Error(404, "BadRequest_NotFound", $"The company '{companyId}' does not exist.");

        if (standard)
        {
            // The standard API serves companyInformation only; a row may name the company it belongs to.
            if (rest[1] != "companyInformation" || request.Method != "GET") return NotFound(request.Path);
            var info = Data.Set("companyInformation")
                .Where(r => ErpData.Text(r, "companyId") is not { } c || string.Equals(c, companyId, StringComparison.OrdinalIgnoreCase));
            return Query(request, "companyInformation", info);
        }

        string set = rest[1];
        Guid? id = null;
        int paren = set.IndexOf('(');
        if (paren > 0)
        {
            if (!Guid.TryParse(ParenKey(set, set[..paren]), out var parsed)) return NotFound(request.Path);
            id = parsed;
            set = set[..paren];
        }

        if (!Data.HasSet(set)) return NotFound(request.Path);
        if (id is null)
            return request.Method switch
            {
                "GET" => Query(request, set, Data.Set(set)),
                "POST" => Post(set, ErpData.Parse(request.Body)),
                _ => Error(405, "BadRequest_MethodNotAllowed", $"{request.Method} is not allowed on '{set}'."),
            };

        var row = Data.FindById(set, id.Value);
        if (row is null) return Error(404, "BadRequest_NotFound", $"The record {id} of '{set}' does not exist.");
        // Rows here carry no @odata.etag, and PATCH and DELETE go ahead without any If-Match
        // header. Business Central returns an @odata.etag with each entity and expects If-Match on
        // PATCH and DELETE. PATCH here also copies the sent values without the field validation
        // that Business Central runs.
        switch (request.Method)
        {
            case "GET":
                return new(200, ErpData.Parse(row.ToJsonString()));
            case "PATCH":
                foreach (var (name, value) in ErpData.Parse(request.Body))
                    if (!name.Equals("systemId", StringComparison.OrdinalIgnoreCase))
                        row[name] = value?.DeepClone();
                Data.Touch(row);
                return new(200, ErpData.Parse(row.ToJsonString()));
            case "DELETE":
                Data.Set(set).Remove(row);
                return new(204, null);
            default:
                return Error(405, "BadRequest_MethodNotAllowed", $"{request.Method} is not allowed on '{set}'.");
        }
    }

    /// <summary>GET on a set: $filter, $orderby, $skip, $top, $select, and paging by Prefer: odata.maxpagesize.</summary>
    private ErpResponse Query(ErpRequest request, string set, IEnumerable<JsonObject> source)
    {
        // Only $filter, $orderby, $skip, $top, $select and $skiptoken take effect. Other query
        // options, such as $expand, are silently ignored here rather than applied as Business
        // Central does.
        var options = ParseQuery(request.Query);
        IEnumerable<JsonObject> rows = source;
        var flowFilters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (options.TryGetValue("$filter", out var filter)) rows = rows.Where(ODataQuery.Filter(filter, flowFilters));
        if (options.TryGetValue("$orderby", out var orderBy)) rows = ODataQuery.OrderBy(rows, orderBy);
        if (options.TryGetValue("$skip", out var skip)) rows = rows.Skip(int.Parse(skip));
        if (options.TryGetValue("$top", out var top)) rows = rows.Take(int.Parse(top));
        var all = rows.ToList();

        int offset = options.TryGetValue("$skiptoken", out var token) ? int.Parse(token) : 0;
        int pageSize = DefaultPageSize;
        var headers = new Dictionary<string, string>();
        if (request.Prefer is { } prefer && prefer.Contains("odata.maxpagesize=")
            && int.TryParse(prefer[(prefer.IndexOf("odata.maxpagesize=") + 18)..].Split(',')[0].Trim(), out var asked) && asked > 0)
        {
            pageSize = asked;
            headers["Preference-Applied"] = "odata.maxpagesize=" + asked;
        }

        string[]? select = options.TryGetValue("$select", out var s)
            ? s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) : null;
        var value = new JsonArray();
        foreach (var row in all.Skip(offset).Take(pageSize))
        {
            var copy = ErpData.Parse(row.ToJsonString());
            // An item's quantity at the location of the location flow filter, from posInventory.
            if (set == "posItems" && flowFilters.TryGetValue("locationFilter", out var location))
                copy["qtyAtLocation"] = Data.Set("posInventory")
                    .Where(r => Same(r, "itemNo", row, "no") && string.Equals(ErpData.Text(r, "locationCode"), location, StringComparison.OrdinalIgnoreCase))
                    .Sum(r => ErpData.Number(r, "quantity"));
            if (select is not null)
                foreach (var name in copy.Select(p => p.Key).ToList())
                    if (!select.Contains(name, StringComparer.OrdinalIgnoreCase)) copy.Remove(name);
            value.Add(copy);
        }

        var page = new JsonObject { ["value"] = value };
        if (offset + pageSize < all.Count)
        {
            var kept = request.Query.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Where(p => !p.StartsWith("$skiptoken=", StringComparison.Ordinal) && !p.StartsWith("%24skiptoken=", StringComparison.Ordinal));
            page["@odata.nextLink"] = BaseUrl + request.Path + "?" + string.Join('&', kept.Append("$skiptoken=" + (offset + pageSize)));
        }
        return new(200, page, headers);
    }

    /// <summary>POST on a set: stores the row, assigning the system fields and the numbers the ERP gives.</summary>
    private ErpResponse Post(string set, JsonObject row)
    {
        if (set == "posTransactionIngest") return IngestTransaction(row);
        if (set == "posSalesExport") return ExportSales(row);

        switch (set)
        {
            case "posTransferOrders" when string.IsNullOrEmpty(ErpData.Text(row, "no")):
                row["no"] = Data.NextNo(set, "no", "TO");
                row["status"] ??= "Open";
                break;
            case "posTransferOrderLines" when ErpData.Number(row, "lineNo") == 0:
                var doc = ErpData.Text(row, "documentNo");
                row["lineNo"] = Data.NextInt(set, "lineNo", 10000, r => ErpData.Text(r, "documentNo") == doc);
                row["outstandingQuantity"] = ErpData.Number(row, "quantity");
                break;
            case "posDrawerHistories" when ErpData.Number(row, "no") == 0:
                row["no"] = Data.NextInt(set, "no");
                break;
            case "syncSessions":
                row["sessionNo"] = Data.NextInt(set, "sessionNo");
                break;
            case "posCustomers" when string.IsNullOrEmpty(ErpData.Text(row, "no")):
                row["no"] = Data.NextNo(set, "no", "C");
                break;
            case "deviceRegisters":
                if (string.IsNullOrEmpty(ErpData.Text(row, "approvalStatus"))) row["approvalStatus"] = "Pending";
                row["registeredDateTime"] = DateTime.UtcNow.ToString("o");
                break;
        }
        return new(201, ErpData.Parse(Data.Insert(set, row).ToJsonString()));
    }

    /// <summary>A sale from the till: stored once per client key; the receipt number is the till's own when it sends one.</summary>
    private ErpResponse IngestTransaction(JsonObject row)
    {
        var key = ErpData.Text(row, "clientKey");
        if (Data.Find("posTransactionIngest", "clientKey", key) is { } known)
            return new(201, new JsonObject
            {
                ["assignedReceiptNo"] = ErpData.Text(known, "assignedReceiptNo"), ["outcome"] = "duplicate", ["errorText"] = "",
            });

        string? receiptNo = null;
        try
        {
            if (ErpData.Text(row, "payload") is { Length: > 0 } payload && ErpData.Parse(payload) is { } sale)
                receiptNo = ErpData.Text(sale, "receiptNo");
        }
        catch (System.Text.Json.JsonException)
        {
            return new(201, new JsonObject { ["outcome"] = "rejected", ["errorText"] = "The payload is not JSON." });
        }
        row["assignedReceiptNo"] = string.IsNullOrEmpty(receiptNo) ? Data.NextNo("posTransactionIngest", "assignedReceiptNo", "R") : receiptNo;
        row["outcome"] = "ok";
        row["errorText"] = "";
        return new(201, ErpData.Parse(Data.Insert("posTransactionIngest", row).ToJsonString()));
    }

    /// <summary>The sales of a store's terminal in a date range, from the set posRetailTransactions.</summary>
    private ErpResponse ExportSales(JsonObject query)
    {
        string? store = ErpData.Text(query, "storeId"), terminal = ErpData.Text(query, "terminalId");
        string from = ErpData.Text(query, "fromDate") ?? "", to = ErpData.Text(query, "toDate") ?? "9999";
        var sales = new JsonArray();
        foreach (var sale in Data.Set("posRetailTransactions"))
        {
            var posted = ErpData.Text(sale, "postingDate") ?? "";
            var date = posted.Length > 10 ? posted[..10] : posted;
            if (string.Equals(ErpData.Text(sale, "storeId"), store, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(terminal) || string.Equals(ErpData.Text(sale, "deviceId"), terminal, StringComparison.OrdinalIgnoreCase))
                && string.CompareOrdinal(date, from) >= 0 && string.CompareOrdinal(date, to) <= 0)
                sales.Add(sale.DeepClone());
        }
        return new(200, new JsonObject { ["errorText"] = "", ["responsePayload"] = sales.ToJsonString() });
    }

    /// <summary>An OData JSON batch: each request runs as if sent alone; the answers come back by id.</summary>
    private ErpResponse Batch(ErpRequest outer, string apiRoot)
    {
        var responses = new JsonArray();
        foreach (var item in ErpData.Parse(outer.Body)["requests"] as JsonArray ?? [])
        {
            var op = (JsonObject)item!;
            var url = ErpData.Text(op, "url") ?? "";
            if (Uri.TryCreate(url, UriKind.Absolute, out var absolute)) url = absolute.PathAndQuery;
            else if (!url.StartsWith('/')) url = apiRoot + url;
            var (path, query) = url.IndexOf('?') is var q and >= 0 ? (url[..q], url[(q + 1)..]) : (url, "");
            var prefer = (op["headers"] as JsonObject)?["Prefer"] is { } p ? ErpData.Text(p) : null;
            var answer = Dispatch(new ErpRequest((ErpData.Text(op, "method") ?? "GET").ToUpperInvariant(), path, query, prefer,
                op["body"] is { } b ? (b is JsonValue v && v.TryGetValue(out string? text) ? text : b.ToJsonString()) : ""));
            responses.Add(new JsonObject
            {
                ["id"] = ErpData.Text(op, "id"),
                ["status"] = answer.Status,
                ["headers"] = new JsonObject { ["content-type"] = "application/json" },
                ["body"] = answer.Body?.DeepClone(),
            });
        }
        return new(200, new JsonObject { ["responses"] = responses });
    }

    private static string? ParenKey(string segment, string name)
    {
        if (!segment.StartsWith(name + "(", StringComparison.Ordinal) || !segment.EndsWith(')')) return null;
        return segment[(name.Length + 1)..^1].Trim('\'');
    }

    private static Dictionary<string, string> ParseQuery(string query)
    {
        var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            var name = Uri.UnescapeDataString(eq < 0 ? pair : pair[..eq]);
            options[name] = eq < 0 ? "" : Uri.UnescapeDataString(pair[(eq + 1)..]);
        }
        return options;
    }

    private static string? QueryValue(string query, string name) =>
        ParseQuery(query).TryGetValue(name, out var value) ? value : null;

    public static ErpResponse Error(int status, string code, string message) =>
        new(status, new JsonObject { ["error"] = new JsonObject { ["code"] = code, ["message"] = message } });

    private static ErpResponse NotFound(string path) =>
        Error(404, "BadRequest_NotFound", $"No HTTP resource was found that matches the request URI '{path}'.");
}
