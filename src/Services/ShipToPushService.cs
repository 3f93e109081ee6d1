/*
 * Pushes one locally changed ship-to address to the remote API according to its PendingOperation
 * ("Create", "Update" or "Delete"), then records the outcome in the local database. TryPushAsync
 * is the single entry point. It checks for a pending operation, connectivity and a selected
 * company id from local settings, then dispatches to one private push method. Each push method
 * clears PendingOperation on both the row the context tracks and the passed object only on
 * success. Failed or skipped rows therefore stay pending for a later attempt, and exceptions are
 * logged and swallowed in TryPushAsync.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// Implements <see cref="IShipToPushService"/>. Bridges the local
/// <see cref="ShipToAddress"/> rows to the BRARATIA API ship-to ingress endpoint.
/// </summary>
public class ShipToPushService : IShipToPushService
{
    /// <summary>Status string the API returns when a ship-to was accepted but its parent customer hasn't synced yet.</summary>
    public const string QueuedStatus = "queued";

    /// <summary>
    /// Used both to look up the parent customer and to load, update or remove the ship-to row;
    /// every write is committed through SaveChangesAsync on this context.
    /// </summary>
    private readonly BraratiaDbContext _db;
    private readonly IBcApiClient _api;
    private readonly IConnectivityService _connectivity;
    private readonly ILocalSettingsService _settings;
    private readonly ILogger<ShipToPushService> _logger;

    public ShipToPushService(
        BraratiaDbContext db,
        IBcApiClient api,
        IConnectivityService connectivity,
        ILocalSettingsService settings,
        ILogger<ShipToPushService> logger)
    {
        _db = db;
        _api = api;
        _connectivity = connectivity;
        _settings = settings;
        _logger = logger;
    }

    /// <summary>
    /// Returns without doing anything when nothing is pending, the device is offline or no company
    /// has been chosen; such rows keep their PendingOperation and are picked up by a later call.
    /// </summary>
    public async Task TryPushAsync(ShipToAddress shipTo, CancellationToken ct = default)
    {
        try
        {
            if (string.IsNullOrEmpty(shipTo.PendingOperation))
            {
                return;
            }

            if (!_connectivity.IsOnline)
            {
                return;
            }

            // The company id is read on every call, so a company chosen after startup is used on
            // the next push.
            var companyId = await _settings.GetAsync("bc.selectedCompanyId");
            if (string.IsNullOrEmpty(companyId))
            {
                return;
            }

            // An operation value other than the three cases matches nothing and the row is left
            // unchanged.
            switch (shipTo.PendingOperation)
            {
                case "Create":
                    // A missing parent row (null) does not block the create; only a parent still
                    // pending its own create does. Example: customer C1 with PendingOperation
                    // "Create" keeps its ship-to pending until C1's own flag is cleared.
                    var parent = await _db.Customers.FirstOrDefaultAsync(c => c.No == shipTo.CustomerNo, ct);
                    if (parent is not null && parent.PendingOperation == "Create")
                    {
                        // Parent customer hasn't synced to BC yet — defer this create.
                        _logger.LogInformation(
                            "Ship-to {Id} waiting on customer {No} to sync to BC.",
                            shipTo.Id,
                            shipTo.CustomerNo);
                        return;
                    }
                    await PushCreateAsync(shipTo, companyId, ct);
                    break;
                case "Update":
                    await PushUpdateAsync(shipTo, companyId, ct);
                    break;
                case "Delete":
                    await PushDeleteAsync(shipTo, companyId, ct);
                    break;
            }
        }
        catch (Exception ex)
        {
            // Any exception, cancellation included, ends here without touching PendingOperation,
            // so the row is retried on the next drain.
            _logger.LogWarning(
                ex,
                "Ship-to push threw for {Id}; remains pending.",
                shipTo.Id);
        }
    }

    private async Task PushCreateAsync(ShipToAddress shipTo, string companyId, CancellationToken ct)
    {
        // The idempotency key must parse as a non-empty Guid; a row without one is skipped on
        // every attempt and stays pending.
        if (!Guid.TryParse(shipTo.IdempotencyKey, out var idempotencyKey) || idempotencyKey == Guid.Empty)
        {
            _logger.LogWarning(
                "Ship-to {Id} has no valid idempotency key; skipping push.",
                shipTo.Id);
            return;
        }

        // Null local fields are sent as empty strings; PushUpdateAsync builds the same mapping.
        var dto = new BcShipToAddressDto
        {
            CustomerNo      = shipTo.CustomerNo ?? string.Empty,
            Code            = shipTo.Code ?? string.Empty,
            Name            = shipTo.Name ?? string.Empty,
            Address         = shipTo.Address ?? string.Empty,
            City            = shipTo.City ?? string.Empty,
            PostCode        = shipTo.PostCode ?? string.Empty,
            CountryRegionCode = shipTo.CountryRegion ?? string.Empty,
            PhoneNo         = shipTo.PhoneNo ?? string.Empty,
        };

        var result = await _api.CreateShipToViaIngestAsync(companyId, idempotencyKey, dto, ct);

        // "queued" is compared case-insensitively, so "Queued" also matches. This branch runs
        // before the SystemId check and clears the pending flag without storing any SystemId, even
        // if one was returned.
        if (result.Success && string.Equals(result.Data?.Status, QueuedStatus, StringComparison.OrdinalIgnoreCase))
        {
            // Accepted but parent not created yet; clear the pending flag.
            var trackedQueued = await _db.ShipToAddresses.FindAsync(new object[] { shipTo.Id }, ct);
            if (trackedQueued is not null)
            {
                trackedQueued.PendingOperation = null;
            }
            shipTo.PendingOperation = null;
            await _db.SaveChangesAsync(ct);
            _logger.LogInformation(
                "Ship-to {Id} ({Code}) queued in BC with customer {No}; it is created when the customer is.",
                shipTo.Id, shipTo.Code, shipTo.CustomerNo);
            return;
        }

        // A success with no SystemId is treated as a failure, because later updates and deletes
        // address the remote record by that id.
        if (!result.Success || result.Data?.SystemId is null)
        {
            _logger.LogWarning(
                "Ship-to create push failed for {Id}: {Reason}",
                shipTo.Id,
                result.ErrorMessage);
            return;
        }

        // FindAsync returns the instance the context already tracks when there is one; setting
        // values on both it and shipTo keeps the caller's object in step either way.
        var tracked = await _db.ShipToAddresses.FindAsync(new object[] { shipTo.Id }, ct);
        if (tracked is not null)
        {
            tracked.SystemId = result.Data.SystemId;
            tracked.PendingOperation = null;
        }
        shipTo.SystemId = result.Data.SystemId;
        shipTo.PendingOperation = null;
        await _db.SaveChangesAsync(ct);

        _logger.LogInformation(
            "Ship-to {Id} ({Code}) pushed to BC for customer {No}.",
            shipTo.Id, shipTo.Code, shipTo.CustomerNo);
    }

    private async Task PushUpdateAsync(ShipToAddress shipTo, string companyId, CancellationToken ct)
    {
        // Updates address the remote record by SystemId, so a row whose create has not stored one
        // yet is skipped and stays pending.
        if (shipTo.SystemId is null || shipTo.SystemId == Guid.Empty)
        {
            _logger.LogWarning(
                "Ship-to {Id} has no SystemId; cannot push update (create still pending?).",
                shipTo.Id);
            return;
        }

        var dto = new BcShipToAddressDto
        {
            CustomerNo        = shipTo.CustomerNo ?? string.Empty,
            Code              = shipTo.Code ?? string.Empty,
            Name              = shipTo.Name ?? string.Empty,
            Address           = shipTo.Address ?? string.Empty,
            City              = shipTo.City ?? string.Empty,
            PostCode          = shipTo.PostCode ?? string.Empty,
            CountryRegionCode = shipTo.CountryRegion ?? string.Empty,
            PhoneNo           = shipTo.PhoneNo ?? string.Empty,
        };

        var result = await _api.UpdateShipToAddressAsync(companyId, shipTo.SystemId!.Value, dto, ct);
        if (!result.Success)
        {
            _logger.LogWarning(
                "Ship-to update push failed for {Id}: {Reason}",
                shipTo.Id,
                result.ErrorMessage);
            return;
        }

        var tracked = await _db.ShipToAddresses.FindAsync(new object[] { shipTo.Id }, ct);
        if (tracked is not null)
        {
            tracked.PendingOperation = null;
        }
        shipTo.PendingOperation = null;
        await _db.SaveChangesAsync(ct);
    }

    private async Task PushDeleteAsync(ShipToAddress shipTo, string companyId, CancellationToken ct)
    {
        // A row with no SystemId has no remote record to delete, so only the local row is removed.
        if (shipTo.SystemId is null || shipTo.SystemId == Guid.Empty)
        {
            var localRow = await _db.ShipToAddresses.FindAsync(new object[] { shipTo.Id }, ct);
            if (localRow is not null)
            {
                _db.ShipToAddresses.Remove(localRow);
                await _db.SaveChangesAsync(ct);
            }
            return;
        }

        var result = await _api.DeleteShipToAddressAsync(companyId, shipTo.SystemId!.Value, default);

        // A 404 means the remote record is already gone, so it counts as done and the local row is
        // removed as well.
        if (result.Success || result.StatusCode == 404)
        {
            var localRow = await _db.ShipToAddresses.FindAsync(new object[] { shipTo.Id }, ct);
            if (localRow is not null)
            {
                _db.ShipToAddresses.Remove(localRow);
                await _db.SaveChangesAsync(ct);
            }
            _logger.LogInformation(
                "Ship-to {Id} successfully sync-deleted from BC and SQLite.",
                shipTo.Id);
            return;
        }

        // Any other failure keeps the row with its pending delete for a later attempt.
        _logger.LogWarning(
            "Ship-to sync-delete failed for {Id}: {Reason}",
            shipTo.Id,
            result.ErrorMessage);
    }
}
