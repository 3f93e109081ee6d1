using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// POS-created customers are born on the till and synced to Business Central. The customer POS form
/// only <i>stages</i> them (PendingOperation = Create/Update) and returns immediately,
/// so a slow or offline BC can never freeze the UI on a customer save. This service is the
/// asynchronous half: it picks up every staged record and pushes it to the BC staging tables.
///
/// Triggers feed it through <see cref="TryPushAsync"/>, among them
///  • immediately after each save (opportunistic, when online),
///  • <see cref="CustomerSyncDrainService"/>, which pushes every pending record on startup and
///    whenever connectivity comes back online.
///
/// Assigned-No adoption: a customer born with a temp No is renumbered on BC; when the returned
/// No differs the local record is re-keyed under the new No, and the draft's idempotency key
/// travels with it, so a repeated push of the same draft can never mint a second customer.
/// </summary>
public class CustomerPushService : ICustomerPushService
{
    /// <summary>Operation marker for a staged customer create. The value is part of the
    /// history's persisted contract — rows already written must keep matching — so it stays English.</summary>
    public const string CreateOperation = "Create";
    /// <summary>
    /// Marker for a staged customer update; TryPushAsync matches PendingOperation against it
    /// exactly, so a row holding any other value is never pushed.
    /// </summary>
    public const string UpdateOperation = "Update";

    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    /// <summary>
    /// Optional: when absent, permanent rejections are only logged and never shown in the UI.
    /// </summary>
    private readonly IUiMessageBus? _bus;
    /// <summary>
    /// Optional: when absent, queued ship-to addresses stay pending after a customer create.
    /// </summary>
    private readonly IShipToPushService? _shipToPush;
    private readonly ILogger<CustomerPushService> _logger;

    public CustomerPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<CustomerPushService> logger,
        IUiMessageBus? bus = null,
        IShipToPushService? shipToPush = null)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
        _bus = bus;
        _shipToPush = shipToPush;
    }

    /// <summary>
    /// A BC rejection is permanent for the draft. The same staged record can be pushed
    /// repeatedly, so a rejection with the same reason raises the UI message only once per run;
    /// a changed reason raises it again.
    /// </summary>
    private static readonly ConcurrentDictionary<string, byte> ReportedRejections = new();

    /// <summary>
    /// After the customer itself is synced, push every ship-to address queued for it. These were
    /// staged while the customer was still a draft, so BC only accepts
    /// them once the customer is a committed BC record.
    /// </summary>
    private async Task PushPendingShipTosAsync(string customerNo, CancellationToken ct)
    {
        // Without a pusher the addresses keep their PendingOperation and can go out on a later
        // pass.
        if (_shipToPush is null) return; // no ship-to pusher available
        var pending = await _db.ShipToAddresses
            .Where(a => a.CustomerNo == customerNo && a.PendingOperation != null)
            .ToListAsync(ct);
        foreach (var address in pending)
            await _shipToPush.TryPushAsync(address, ct);
    }


    /// <summary>Attempt to push one customer. No-op when it has nothing pending or is offline. Never throws:
    /// a failure leaves the record pending for the next attempt.</summary>
    public async Task TryPushAsync(Customer customer, CancellationToken ct = default)
    {
        try
        {
            // Null or empty means nothing is staged, and drain passes may hand over already-synced
            // rows.
            if (string.IsNullOrEmpty(customer.PendingOperation)) return;
            if (!_connectivity.IsOnline) return;

            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            // With no company chosen there is nowhere to stage the record, so it stays pending.
            if (string.IsNullOrEmpty(companyId)) return;

            if (customer.PendingOperation == CreateOperation)
                await PushCreateAsync(customer, companyId, ct);
            else if (customer.PendingOperation == UpdateOperation)
                await PushUpdateAsync(customer, companyId, ct);
        }
        catch (Exception ex)
        {
            // Cancellation also lands here, so a push cut off by shutdown leaves the row pending
            // rather than failing the caller.
            _logger.LogWarning(ex, "Customer push threw for {No}; remains pending.", customer.No);
        }
    }

    /// <summary>
    /// Carries only business fields; the No and the idempotency key travel as separate call
    /// arguments.
    /// </summary>
    private static BcCustomerDto ToDto(Customer customer) => new()
    {
        Name = customer.Name,
        Address = customer.Address,
        City = customer.City,
        PostCode = customer.PostCode,
        CountryRegionCode = customer.CountryRegion,
        PhoneNo = customer.PhoneNo,
        Email = customer.Email,
        VatRegistrationNo = customer.VatRegistrationNo,
        LocationCode = customer.LocationCode,
    };

    /// <summary>
    /// The draft's stable idempotency key, creating and saving one when the record has none
    /// (or holds an empty one). One draft = one key = one customer on BC.
    /// </summary>
    private async Task<Guid> EnsureClientKeyAsync(Customer customer, CancellationToken ct)
    {
        // An unparsable or all-zero stored key is replaced, so a draft always sends a real key.
        if (Guid.TryParse(customer.IdempotencyKey, out var existing) && existing != Guid.Empty)
            return existing;

        var fresh = Guid.NewGuid();
        customer.IdempotencyKey = fresh.ToString();
        // The key is saved before the network call, so a crash after BC accepts the draft still
        // retries with the same key.
        await _db.SaveChangesAsync(ct);
        return fresh;
    }

    private void ReportRejection(Customer customer, BcApiResult<CustomerCreateIngestResult> result)
    {
        _logger.LogWarning(
            "Customer {Operation} for {No} was not accepted: {Reason}",
            customer.PendingOperation, customer.No, result.ErrorMessage);

        // Permanent: a client-caused 4xx (not auth, timeout or throttling). Retrying the same
        // draft cannot pass — only editing it can — so it is reported once and left for the user to fix and re-save.
        if (result.StatusCode is >= 400 and < 500 and not 401 and not 408 and not 429)
        {
            var reason = string.IsNullOrWhiteSpace(result.ErrorMessage)
                ? "Business Central did not say why."
                : result.ErrorMessage.Trim();

            // The key joins draft and reason, so a re-saved draft that fails with new wording is
            // reported again; the set is static and lives for the process.
            var key = customer.IdempotencyKey + "|" + reason;
            if (ReportedRejections.TryAdd(key, 0))
            {
                _bus?.Publish("bcOperationOutcome", new
                {
                    EntityType = "Customer",
                    Operation = customer.PendingOperation,
                    Reference = customer.No,
                    Outcome = "Error",
                    Message = StagedOperationMessages.CustomerRejected(customer.No, reason),
                });
            }
        }
    }

    private async Task PushCreateAsync(Customer customer, string companyId, CancellationToken ct)
    {
        // The draft's temp No and this key identify the payload, so a client restart resumes
        // against the same key and never creates a second customer.
        var clientKey = await EnsureClientKeyAsync(customer, ct);

        var result = await _api.StageCustomerCreateAsync(
            companyId, clientKey, customer.CustomerTemplateCode ?? string.Empty, ToDto(customer), ct);
        // A success without an assigned No counts as a failure, because the local record cannot be
        // re-keyed without it.
        if (!result.Success || result.Data is null || string.IsNullOrEmpty(result.Data.No))
        {
            // Not staged: the record stays pending for the next pass.
            ReportRejection(customer, result);
            return;
        }

        var oldNo = customer.No;
        var newNo = result.Data.No;

        // When BC keeps the temp No, only the pending flag is cleared and no rows move.
        if (oldNo != newNo)
        {
            // BC assigned the real No. Re-key the record
            // under the assigned No, and carry reference rows across.
            // Both saves share one transaction, so a failed second save leaves the temp row in place.
            await using var transaction = await _db.Database.BeginTransactionAsync(ct);
            var stale = await _db.Customers.FindAsync([oldNo], ct);
            if (stale is not null) _db.Customers.Remove(stale);
            // No is the primary key, so the old row must be deleted and saved before a row with
            // the new key is added; the key cannot be changed in place.
            await _db.SaveChangesAsync(ct); // retire the temp No first (No is the key)

            // The new row is built from the in-memory draft and is written already synced, with
            // PendingOperation null.
            _db.Customers.Add(new Customer
            {
                No = newNo,
                Name = customer.Name,
                Address = customer.Address,
                City = customer.City,
                PostCode = customer.PostCode,
                CountryRegion = customer.CountryRegion,
                PhoneNo = customer.PhoneNo,
                Email = customer.Email,
                VatRegistrationNo = customer.VatRegistrationNo,
                LocationCode = customer.LocationCode,
                CustomerTemplateCode = customer.CustomerTemplateCode,
                IdempotencyKey = customer.IdempotencyKey, // the outbox identity moves with the record
                SystemModifiedAt = DateTime.UtcNow,
                PendingOperation = null,
            });

            // Sales, held sales and ship-to addresses still point at the temp No and would be
            // orphaned if they were not moved to the assigned No.
            foreach (var tx in await _db.RetailTransactions.Where(t => t.CustomerNo == oldNo).ToListAsync(ct))
                tx.CustomerNo = newNo;
            foreach (var held in await _db.SuspendedSales.Where(s => s.CustomerNo == oldNo).ToListAsync(ct))
                held.CustomerNo = newNo;
            foreach (var address in await _db.ShipToAddresses.Where(a => a.CustomerNo == oldNo).ToListAsync(ct))
                address.CustomerNo = newNo;

            await _db.SaveChangesAsync(ct);
            await transaction.CommitAsync(ct);
        }
        else
        {
            var trackedRow = await _db.Customers.FindAsync([oldNo], ct);
            if (trackedRow is not null) trackedRow.PendingOperation = null;
            customer.PendingOperation = null;
            await _db.SaveChangesAsync(ct);
        }

        // The caller's instance is updated too, so a later push of the same object finds no
        // pending operation and uses the assigned No.
        customer.No = newNo;
        customer.PendingOperation = null;
        // The history row uses the assigned No, which is the identity BC knows.
        await StagedOperations.RecordAsync(_db, "Customer", CreateOperation, clientKey, newNo, 0m, ct);
        _logger.LogInformation("Customer {OldNo} staged in Business Central as {NewNo}.", oldNo, newNo);

        // Ship-to addresses for this customer could not go to BC while the customer was still a draft; now it is real, push them.
        await PushPendingShipTosAsync(newNo, ct);
    }

    private async Task PushUpdateAsync(Customer customer, string companyId, CancellationToken ct)
    {
        var clientKey = await EnsureClientKeyAsync(customer, ct);

        // Updates are keyed by the current No, which is already the BC-assigned one once a create
        // has been adopted.
        var result = await _api.StageCustomerUpdateAsync(companyId,clientKey, customer.No, ToDto(customer), ct);
        if (!result.Success)
        {
            ReportRejection(customer, result);
            return;
        }

        // The passed instance may not be the one this context tracks, so the tracked row is
        // cleared as well before saving.
        var tracked = await _db.Customers.FindAsync([customer.No], ct);
        if (tracked is not null) tracked.PendingOperation = null;
        customer.PendingOperation = null;
        await _db.SaveChangesAsync(ct);
        await StagedOperations.RecordAsync(_db, "Customer", UpdateOperation, clientKey, customer.No, 0m, ct);
    }
}
