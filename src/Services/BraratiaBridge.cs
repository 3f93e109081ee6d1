/*
 * Serves a hosted page through COM: the page calls public methods with plain strings and gets back
 * a JSON string with camelCase names. Most methods open a fresh DI scope per call to reach the
 * database, local settings and the Business Central client, and turn an exception into a
 * success=false reply instead of letting it cross the COM boundary. Transfer orders are created on
 * Business Central first and then written straight into the local tables, and local open orders
 * are reconciled against Business Central's list of order numbers. The connection methods keep an
 * order: tenant and environment are saved before sign-in, and the selected company id setting must
 * exist before any transfer call reaches Business Central.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
public partial class BraratiaBridge
{
    private const string NotReadyReason = "NotReady";

    /// <summary>Requests from the page arrive camelCase; replies go back camelCase.</summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

    /// <summary>
    /// Scoped services such as BraratiaDbContext, ILocalSettingsService and IBcApiClient are
    /// resolved from a new scope inside each call; these four dependencies are held for the
    /// bridge's whole lifetime.
    /// </summary>
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly IConfigService _configService;
    private readonly IBcAuthService _authService;
    private readonly IConnectivityService _connectivity;
    private readonly SyncOrchestrator _orchestrator;

    public BraratiaBridge(
        IServiceScopeFactory scopeFactory,
        IConfigService configService,
        IBcAuthService authService,
        IConnectivityService connectivity,
        SyncOrchestrator orchestrator)
    {
        _scopeFactory = scopeFactory;
        _configService = configService;
        _authService = authService;
        _connectivity = connectivity;
        _orchestrator = orchestrator;
    }

    /// <summary>
    /// Replies with each account as reasonCode, name and the enum name of its type; on failure the
    /// accounts array is still present but empty, so the page can read it either way.
    /// </summary>
    public async Task<string> GetIncomeExpenseAccountsAsync(string storeId)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var incomeExpense = scope.ServiceProvider.GetRequiredService<IIncomeExpenseService>();
            var accounts = await incomeExpense.GetAccountsAsync(storeId);
            return JsonSerializer.Serialize(new
            {
                success = true,
                accounts = accounts.Select(a => new { reasonCode = a.ReasonCode, name = a.Name, type = a.Type.ToString() })
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message, accounts = Array.Empty<object>() }, JsonOptions);
        }
    }

    /// <summary>
    /// Both lookups run one after the other on the same context. A failure replies with
    /// payCurrencyAvailable false and an empty currencies list, not with missing properties.
    /// </summary>
    public async Task<string> GetStoreCurrenciesAsync(string storeId)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var currencies = await StoreCurrencies.ForStoreAsync(db, storeId);
            var payCurrencyAvailable = await StoreCurrencies.HasPayCurrencyMethodAsync(db, storeId);
            return JsonSerializer.Serialize(new
            {
                success = true,
                payCurrencyAvailable,
                currencies
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new {
                success = false,
                message = ex.Message,
                payCurrencyAvailable = false,
                currencies = Array.Empty<object>()
            }, JsonOptions);
        }
    }

    /// <summary>
    /// Resolves the device's current store and returns that store's cash payment-method code.
    /// </summary>
    public async Task<string> GetPosAdministrationAsync()
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // With no bound device or no store, the cash code is looked up with an empty store id
            // rather than failing.
            var storeId = await ResolveCurrentStoreIdAsync(db, settings) ?? string.Empty;
            var cashCode = await ResolveCashCodeAsync(db, storeId);
            return JsonSerializer.Serialize(new { success = true, cashCode }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>Store and tender codes compare upper-case, trimmed.</summary>
    private static string NormalizeCode(string code) => (code ?? string.Empty).Trim().ToUpperInvariant();

    /// <summary>
    /// The store of the device this till is bound to (pos.deviceId), upper-case; null while no
    /// device is bound or the device has no store.
    /// </summary>
    private static async Task<string?> ResolveCurrentStoreIdAsync(BraratiaDbContext db, ILocalSettingsService settings)
    {
        // The device id comes from local settings; a blank value means no till binding, so there
        // is no store.
        var deviceId = await settings.GetAsync(LocalSettingsKeys.PosDeviceId);
        if (string.IsNullOrWhiteSpace(deviceId)) return null;
        // Read-only lookup, so nothing is tracked; FirstOrDefaultAsync gives null when the device
        // id has no row.
        var storeId = await db.PosDevices.AsNoTracking()
            .Where(d => d.DeviceId == deviceId)
            .Select(d => d.StoreId)
            .FirstOrDefaultAsync();
        // A blank store is reported as null; otherwise it is normalised, so " s01 " becomes "S01".
        return string.IsNullOrWhiteSpace(storeId) ? null : NormalizeCode(storeId);
    }

    /// <summary>
    /// Operator-facing text for a refused transfer write. HTTP verdicts are shown as-is;
    /// other failures get a "try again" line.
    /// </summary>
    private static string TransferRefusal<T>(
        IServiceScope scope, BcApiResult<T> result, string subject)
    {
        // The status and raw error are logged before the operator text is built, so the log keeps
        // the detail the reply may leave out.
        scope.ServiceProvider
            .GetRequiredService<ILoggerFactory>()
            .CreateLogger<BraratiaBridge>()
            .LogWarning("{Subject} not accepted by Business Central: HTTP {Status} {Detail}",
                subject, result.StatusCode, result.ErrorMessage);
        // An HTTP verdict is passed through as its own text; any other failure goes through
        // BcOperatorReason.For with a "try again" line for the subject as the fallback.
        return BcOperatorReason.IsHttpVerdict(result)
            ? BcOperatorReason.HttpVerdictText(result.ErrorMessage)
            : BcOperatorReason.For(result, BcOperatorReason.TryAgain(subject));
    }

    /// <summary>
    /// Standalone form of the reconciliation that GetTransferOrdersAsync also runs; this one
    /// reports failures and the number of orders it marked Finished.
    /// </summary>
    public async Task<string> ReconcileFinishedTransferOrdersAsync()
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var companyId = await settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
                return JsonSerializer.Serialize(new { success = false, message = "Not connected to Business Central." }, JsonOptions);

            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var bcClient = scope.ServiceProvider.GetRequiredService<IBcApiClient>();

            // Only orders that are not Finished and carry a SystemId are considered, so a local
            // order created without a Business Central SystemId is never closed here.
            var localOpenOrders = await db.TransferOrders
                .Where(t => t.Status != "Finished" && t.SystemId != null)
                .ToListAsync();
            // With nothing open locally there is nothing to compare, so Business Central is not
            // called.
            if (localOpenOrders.Count == 0)
                return JsonSerializer.Serialize(new { success = true, reconciledCount = 0 }, JsonOptions);

            var bcNosResult = await bcClient.GetAllTransferOrderNosAsync(companyId);
            // When the number list cannot be fetched, no local order is changed, because an empty
            // or missing list would otherwise close every open order.
            if (!bcNosResult.Success || bcNosResult.Data == null)
            {
                scope.ServiceProvider
                    .GetRequiredService<ILoggerFactory>()
                    .CreateLogger<BraratiaBridge>()
                    .LogWarning("Transfer order list unreachable: HTTP {Status} {Detail}",
                        bcNosResult.StatusCode, bcNosResult.ErrorMessage);
                return JsonSerializer.Serialize(new
                {
                    success = false,
                    message = BcOperatorReason.For(bcNosResult,
                        "Business Central could not be reached right now, so the transfer order list could not be checked. If this keeps happening, contact your administrator.")
                }, JsonOptions);
            }

            // Numbers compare case-insensitively, so a local "to-1001" matches "TO-1001" from
            // Business Central.
            var bcNos = new HashSet<string>(bcNosResult.Data, StringComparer.OrdinalIgnoreCase);
            var reconciledCount = 0;
            foreach (var localOrder in localOpenOrders)
            {
                // An open local order whose number is absent from Business Central's list is taken
                // to be finished there.
                if (!bcNos.Contains(localOrder.No))
                {
                    localOrder.Status = "Finished";
                    reconciledCount++;
                }
            }

            // The context is saved only when at least one status changed.
            if (reconciledCount > 0)
                await db.SaveChangesAsync();

            return JsonSerializer.Serialize(new { success = true, reconciledCount }, JsonOptions);
        }
        catch (Exception ex)
        {
            // The try block's scope is already out of reach here, so the logger is taken from a
            // fresh scope.
            _scopeFactory.CreateScope().ServiceProvider
                .GetRequiredService<ILoggerFactory>()
                .CreateLogger<BraratiaBridge>()
                .LogWarning(ex, "ReconcileFinishedTransferOrdersAsync failed");
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Replies with a bare JSON array of orders rather than a success envelope; any failure is
    /// logged and answered with an empty array.
    /// </summary>
    public async Task<string> GetTransferOrdersAsync(string storeId)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var bcClient = scope.ServiceProvider.GetRequiredService<IBcApiClient>();

            // Location code that orders are matched against to decide whether they involve this
            // store and in which direction.
            var ownLocationCode = await ResolveOwnLocationCodeAsync(db, storeId);

            // A locally-open transfer order that is no longer on Business Central is marked
            // Finished. Silent on failure - this must never block showing the list.
            var companyId = await settings.GetAsync("bc.selectedCompanyId");
            // Same reconciliation as ReconcileFinishedTransferOrdersAsync, but it is skipped
            // without a word when no company is selected or Business Central cannot be reached,
            // and the list is built from local data either way.
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var localOpenOrders = await db.TransferOrders
                    .Where(t => t.Status != "Finished" && t.SystemId != null)
                    .ToListAsync();
                if (localOpenOrders.Count > 0)
                {
                    var bcNosResult = await bcClient.GetAllTransferOrderNosAsync(companyId);
                    if (bcNosResult.Success && bcNosResult.Data != null)
                    {
                        var bcNos = new HashSet<string>(bcNosResult.Data, StringComparer.OrdinalIgnoreCase);
                        var changed = false;
                        foreach (var localOrder in localOpenOrders)
                            if (!bcNos.Contains(localOrder.No))
                            {
                                localOrder.Status = "Finished";
                                changed = true;
                            }
                        if (changed)
                            await db.SaveChangesAsync();
                    }
                }
            }

            // Candidates are orders shipping from or to this location, newest change first; the
            // reconciliation above has already been saved, so statuses here include it.
            var candidateOrders = await db.TransferOrders
                .Where(t => t.TransferFromCode == ownLocationCode || t.TransferToCode == ownLocationCode)
                .OrderByDescending(t => t.SystemModifiedAt)
                .ToListAsync();

            // Nothing involves this location, so the line query is skipped.
            if (candidateOrders.Count == 0)
                return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);

            // An outgoing transfer whose lines are fully shipped is hidden from the shipping store.
            var candidateNos = candidateOrders.Select(o => o.No).ToList();
            // Lines for all candidates are loaded in one query instead of one per order.
            var allLines = await db.TransferOrderLines
                .Where(l => candidateNos.Contains(l.DocumentNo))
                .ToListAsync();
            // One flag per document number, case-insensitive; an order with no lines gets no entry
            // and so is never treated as fully shipped.
            var fullyShippedByDoc = allLines
                .GroupBy(l => l.DocumentNo)
                .ToDictionary(g => g.Key, g => TransferOrderRules.IsFullyShipped(g),
                              StringComparer.OrdinalIgnoreCase);

            // First filter: an outgoing order is dropped only when its lines exist and
            // TransferOrderRules.IsFullyShipped says they are all shipped.
            var result = candidateOrders
                .Where(t =>
                {
                    // Outgoing means this location is the sender; an outgoing order that is
                    // Finished but not fully shipped still appears.
                    var isOutgoing = string.Equals(t.TransferFromCode, ownLocationCode, StringComparison.OrdinalIgnoreCase);
                    return !(isOutgoing && fullyShippedByDoc.TryGetValue(t.No, out var full) && full);
                })
                .Where(t =>
                {
                    // A finished incoming transfer has already been received.
                    var isIncoming = string.Equals(t.TransferToCode, ownLocationCode, StringComparison.OrdinalIgnoreCase);
                    // Second filter: an incoming order with status Finished is dropped, whatever
                    // the case of the status text.
                    if (isIncoming && string.Equals(t.Status, "Finished", StringComparison.OrdinalIgnoreCase))
                        return false;
                    return true;
                })
                .ToList()
                .Select(t =>
                {
                    // When the receiving code equals this location the order is "In"; everything
                    // else left is "Out", so an order from and to the same location shows as "In".
                    var direction = string.Equals(t.TransferToCode, ownLocationCode, StringComparison.OrdinalIgnoreCase)
                        ? "In"
                        : "Out";
                    return new
                    {
                        no = t.No,
                        direction,
                        transferFromCode = t.TransferFromCode,
                        transferToCode = t.TransferToCode,
                        status = t.Status,
                        // Local rows are DateTime with Kind.Unspecified (the DB stores the value
                        // without a zone); declare UTC before serializing, otherwise the ISO string
                        // lacks a suffix and the client parses it as local time.
                        systemModifiedAt = DateTime.SpecifyKind(t.SystemModifiedAt, DateTimeKind.Utc).ToString("O")
                    };
                });

            // The projection is lazy and is enumerated only here, during serialisation.
            return JsonSerializer.Serialize(result, JsonOptions);
        }
        catch (Exception ex)
        {
            // The scope from the try block has been disposed, so a new one supplies the logger,
            // and storeId is logged for context.
            using var scope = _scopeFactory.CreateScope();
            scope.ServiceProvider
                .GetRequiredService<ILoggerFactory>()
                .CreateLogger<BraratiaBridge>()
                .LogWarning(ex, "GetTransferOrdersAsync failed for store {StoreId}", storeId);
            return JsonSerializer.Serialize(Array.Empty<object>(), JsonOptions);
        }
    }

    /// <summary>
    /// Creates the order on Business Central first and writes the local copy only after Business
    /// Central returns a number, so a refused order leaves no local trace.
    /// </summary>
    public async Task<string> CreateTransferOrderAsync(string requestJson)
    {
        try
        {
            var request = JsonSerializer.Deserialize<CreateTransferOrderRequest>(requestJson, JsonOptions);
            // A request that deserialises to null or has no lines is refused before any scope or
            // service is touched.
            if (request is null || request.Lines.Count == 0)
                return JsonSerializer.Serialize(new { success = false, message = "Invalid request" }, JsonOptions);

            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            var bcClient = scope.ServiceProvider.GetRequiredService<IBcApiClient>();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();

            // The transfer is refused when the stock check does not pass.
            var stockCheck = await TransferStockCheck.CheckAsync(db,
                scope.ServiceProvider.GetService<IStockAvailabilityService>(),
                request.Order.TransferFromCode,
                request.Lines.Select(l => new TransferStockLine(
                    l.ItemNo, l.VariantCode, l.UnitOfMeasureCode, l.Quantity)).ToList());
            // The stock check runs against the sending location before any Business Central call;
            // its message is returned unchanged when it fails.
            if (!stockCheck.Ok)
                return JsonSerializer.Serialize(new { success = false, message = stockCheck.Message }, JsonOptions);

            // The company is checked after the stock check, so a stock refusal is reported even
            // while disconnected.
            var companyId = await settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
                return JsonSerializer.Serialize(new { success = false, message = "Not connected to Business Central." }, JsonOptions);

            // A device+timestamp reference is sent as the order's external document number.
            var deviceId = await settings.GetAsync("pos.deviceId") ?? "UNKNOWN";
            // Reference is "POS-", the device id (or "UNKNOWN"), then a 14-digit UTC timestamp to
            // the second, so two orders from one device in the same second share it.
            var localReference = $"POS-{deviceId}-{DateTime.UtcNow:yyyyMMddHHmmss}";
            // Records are immutable, so the order is copied with the reference set rather than
            // changed in place.
            request = request with { Order = request.Order with { ExternalDocumentNo = localReference } };

            var result = await bcClient.CreateTransferOrderViaActionAsync(companyId, request.Order, request.Lines);
            // A reply without an order number is treated as a refusal too; localReference is still
            // returned so the attempt can be traced on Business Central.
            if (!result.Success || string.IsNullOrWhiteSpace(result.Data?.No))
                return JsonSerializer.Serialize(new
                {
                    success = false,
                    message = TransferRefusal(scope, result, "transfer order"),
                    localReference
                }, JsonOptions);

            // Write through immediately, don't wait for the next delta sync.
            var bcNo = result.Data.No;
            // Upsert by the Business Central number, so a number already held locally is
            // overwritten instead of duplicated.
            var existing = await db.TransferOrders.FirstOrDefaultAsync(x => x.No == bcNo);
            if (existing == null)
            {
                // A Guid.Empty SystemId is stored as null, which also keeps this order out of both
                // reconciliation passes.
                existing = new TransferOrder
                {
                    No = bcNo,
                    TransferFromCode = request.Order.TransferFromCode,
                    TransferToCode = request.Order.TransferToCode,
                    InTransitCode = request.Order.InTransitCode ?? string.Empty,
                    Status = "Open",
                    DirectTransfer = request.Order.DirectTransfer,
                    SystemId = result.Data.SystemId == Guid.Empty ? null : result.Data.SystemId,
                    SystemModifiedAt = DateTime.UtcNow
                };
                db.TransferOrders.Add(existing);
            }
            else
            {
                existing.TransferFromCode = request.Order.TransferFromCode;
                existing.TransferToCode = request.Order.TransferToCode;
                existing.InTransitCode = request.Order.InTransitCode ?? string.Empty;
                existing.Status = "Open";
                existing.DirectTransfer = request.Order.DirectTransfer;
                // An existing SystemId is kept when Business Central returns Guid.Empty, rather
                // than being cleared.
                if (result.Data.SystemId != Guid.Empty)
                    existing.SystemId = result.Data.SystemId;
                existing.SystemModifiedAt = DateTime.UtcNow;
            }

            // Lines are numbered 10000, 20000, 30000 and so on in request order, and matched to
            // stored lines by that number.
            var lineNo = 10000;
            foreach (var requestLine in request.Lines)
            {
                // The number is copied before the increment so the query below uses this line's
                // number.
                var currentLineNo = lineNo;
                lineNo += 10000;

                var existingLine = await db.TransferOrderLines.FirstOrDefaultAsync(
                    x => x.DocumentNo == bcNo && x.LineNo == currentLineNo);
                if (existingLine == null)
                {
                    existingLine = new TransferOrderLine
                    {
                        DocumentNo = bcNo,
                        LineNo = currentLineNo,
                        ItemNo = requestLine.ItemNo,
                        Description = requestLine.Description,
                        VariantCode = requestLine.VariantCode ?? string.Empty,
                        UnitOfMeasureCode = requestLine.UnitOfMeasureCode,
                        Quantity = requestLine.Quantity,
                        TransferFromCode = request.Order.TransferFromCode,
                        TransferToCode = request.Order.TransferToCode,
                        SystemModifiedAt = DateTime.UtcNow
                    };
                    // TransferOrderRules.InitLine sets the line's quantity fields from the
                    // requested quantity and whether the transfer is direct; an existing line goes
                    // through the same call so both paths agree.
                    TransferOrderRules.InitLine(existingLine, requestLine.Quantity, request.Order.DirectTransfer);
                    db.TransferOrderLines.Add(existingLine);
                }
                else
                {
                    existingLine.ItemNo = requestLine.ItemNo;
                    existingLine.Description = requestLine.Description;
                    existingLine.VariantCode = requestLine.VariantCode ?? string.Empty;
                    existingLine.UnitOfMeasureCode = requestLine.UnitOfMeasureCode;
                    TransferOrderRules.InitLine(existingLine, requestLine.Quantity, request.Order.DirectTransfer);
                    existingLine.SystemModifiedAt = DateTime.UtcNow;
                }
            }

            // Header and all lines are saved in one SaveChangesAsync call.
            await db.SaveChangesAsync();

            // The staged operation is recorded only after the local save, keyed by the client key
            // Business Central returned and the new order number.
            await StagedOperations.RecordAsync(db, "Transfer", "Create", result.Data.ClientKey, bcNo);

            return JsonSerializer.Serialize(new { success = true, no = bcNo, localReference }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// "Sync now": one manual control-plane run, which runs every enabled schedule through the
    /// shared <see cref="SyncOrchestrator"/>. While online the connection shows Syncing during the
    /// run and is probed again afterwards; offline, the run itself answers that nothing ran.
    /// </summary>
    public async Task<string> RunSyncAsync()
    {
        // Online is read once, so EndSyncAsync runs exactly when BeginSync did, even if
        // connectivity changes during the run.
        var online = _connectivity.IsOnline;
        if (online) _connectivity.BeginSync();
        var success = false;
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var result = await scope.ServiceProvider.GetRequiredService<IControlPlaneSyncService>()
                .RunAsync(SyncRunTrigger.Manual);
            // Set before the reply is built, so the finally block reports the run's outcome; an
            // exception leaves it false.
            success = result.Success;
            return JsonSerializer.Serialize(new
            {
                success,
                mode = result.Mode.ToString(),
                entitiesRun = result.EntitiesRun,
                message = result.Message
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
        finally
        {
            // Awaited in finally, so the connection leaves the Syncing state even when the run
            // throws.
            if (online) await _connectivity.EndSyncAsync(success);
        }
    }

    /// <summary>
    /// Disconnects the till from Business Central: signs out and forgets the company and the bc.*
    /// connection keys (<see cref="SignOut"/>). A failure comes back as success=false.
    /// </summary>
    public async Task<string> DisconnectFromBcAsync()
    {
        try
        {
            // SignOut does the actual sign-out and key clearing; this method only wraps its
            // outcome.
            await SignOut();
            return JsonSerializer.Serialize(new { success = true }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// Connects the till to Business Central, the counterpart of <see cref="DisconnectFromBcAsync"/>:
    /// moves onto <paramref name="environmentName"/> when it is another environment, saves the tenant
    /// and environment into the config, signs in interactively, then records the sign-in, probes the
    /// connection and returns the signed-in user with the companies to choose from
    /// (<see cref="SetSelectedCompanyAsync"/>). A refusal comes back as success=false with one of the
    /// error codes below; a failed sign-in or any other failure with its message.
    /// </summary>
    public async Task<string> ConnectToBcAsync(string tenantId, string environmentName)
    {
        try
        {
            // Refusals here carry a machine-readable error code instead of a message, using the
            // constants at the end of the class.
            if (string.IsNullOrWhiteSpace(tenantId))
                return JsonSerializer.Serialize(new { success = false, error = TenantRequiredError }, JsonOptions);
            // Only a GUID pins sign-in to one tenant (BcAuthService), so nothing else is taken.
            if (!ConfigService.IsGuid(tenantId))
                return JsonSerializer.Serialize(new { success = false, error = InvalidTenantError }, JsonOptions);

            // The switch scope is disposed before the config is saved and sign-in begins, so later
            // services come from a scope created afterwards.
            using (var switchScope = _scopeFactory.CreateScope())
            {
                var environments = switchScope.ServiceProvider.GetRequiredService<IEnvironmentSwitchService>();
                // When environmentName is not a switch, this block does nothing and the current
                // environment is used as is.
                if (environments.IsSwitch(environmentName))
                {
                    // The slot is claimed first, so a refused switch leaves this environment untouched.
                    if (!environments.TryClaim(environmentName))
                        return JsonSerializer.Serialize(new { success = false, error = EnvironmentInUseError }, JsonOptions);
                    // Activation failures return their own code plus the exception message,
                    // separate from the outer catch.
                    try
                    {
                        await environments.ActivateAsync(environmentName);
                    }
                    catch (Exception ex)
                    {
                        return JsonSerializer.Serialize(new { success = false, error = EnvironmentSwitchFailedError, message = ex.Message }, JsonOptions);
                    }
                }
            }

            // Current config or its default; only the tenant and environment name are replaced,
            // every other setting is carried over.
            var current = _configService.GetCurrentOrDefault();
            // Saved before the sign-in, which builds its authority from the configured tenant.
            await _configService.SaveAsync(current with
            {
                AzureAd = current.AzureAd with { TenantId = tenantId },
                BusinessCentral = current.BusinessCentral with { EnvironmentName = environmentName }
            });
            // Interactive sign-in; a failure returns its own message and leaves the saved tenant
            // and environment in place.
            var signIn = await _authService.InteractiveSignInAsync();
            if (!signIn.Success)
                return JsonSerializer.Serialize(new { success = false, message = signIn.ErrorMessage }, JsonOptions);

            // Resolved after a switch, so the settings land in the new environment's database.
            using var scope = _scopeFactory.CreateScope();
            var settings = scope.ServiceProvider.GetRequiredService<ILocalSettingsService>();
            // A successful sign-in is taken to carry a user, hence the null-forgiving operator.
            var user = signIn.User!;
            await settings.SetAsync(LocalSettingsKeys.BcTenantId, tenantId);
            await settings.SetAsync(LocalSettingsKeys.BcSignedInUserEmail, user.UserEmail);
            await settings.SetAsync(LocalSettingsKeys.BcSignedInUserName, user.DisplayName);
            // Connection time is stored as a round-trip ISO string in UTC.
            await settings.SetAsync(LocalSettingsKeys.BcLastConnectedAt, DateTime.UtcNow.ToString("O"));
            // Probed now, so Sync now is not answered "Offline" until the next poll.
            await _connectivity.CheckNowAsync();

            // The company list comes from the new scope, so it uses the just-signed-in session.
            var companies = await scope.ServiceProvider.GetRequiredService<IBcApiClient>().GetCompaniesAsync();
            // Success mirrors the company fetch, so a sign-in that worked can still reply false
            // with the fetch's message; a null list becomes an empty array.
            return JsonSerializer.Serialize(new
            {
                success = companies.Success,
                message = companies.ErrorMessage,
                user = new { email = user.UserEmail, name = user.DisplayName },
                companies = (companies.Data ?? []).Select(c => new { id = c.Id, name = c.Name, displayName = c.DisplayName })
            }, JsonOptions);
        }
        catch (Exception ex)
        {
            return JsonSerializer.Serialize(new { success = false, message = ex.Message }, JsonOptions);
        }
    }

    /// <summary>
    /// The close-shift reconciliation settings of a store: the day-end rules, the discrepancy
    /// reasons and the payment methods to count, as <see cref="GetReconciliationContextAsync"/>
    /// reads them.
    /// </summary>
    public Task<string> GetReconciliationSettingsAsync(string storeId) => GetReconciliationContextAsync(storeId);

    /// <summary>
    /// Codes sent in the error field of refused connect replies, for the page to match on.
    /// </summary>
    public const string TenantRequiredError = "tenantRequired";
    public const string InvalidTenantError = "invalidTenantId";
    public const string EnvironmentInUseError = "environmentInUse";
    public const string EnvironmentSwitchFailedError = "environmentSwitchFailed";
}
