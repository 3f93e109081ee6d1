using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Writes the staged operations whose back-office outcome the StagedOperation syncers follow.
/// </summary>
public static class StagedOperations
{
    /// <summary>
    /// Records an operation Business Central accepted under clientKey; it stays Pending until the
    /// syncer of its Kind pulls the outcome. A key already recorded is left as it is.
    /// </summary>
    public static async Task RecordAsync(BraratiaDbContext db, string kind, string operation,
        Guid clientKey, string reference, decimal amount = 0m, CancellationToken ct = default)
    {
        if (await db.StagedOperations.AnyAsync(s => s.ClientKey == clientKey, ct))
            return;

        db.StagedOperations.Add(New(kind, operation, clientKey, reference, amount, StagedOperationOutcomes.Pending, null));
        await db.SaveChangesAsync(ct);
    }

    /// <summary>
    /// Records an operation Business Central refused outright, so the refusal stays visible; the
    /// syncer reports it once as an error.
    /// </summary>
    public static async Task RecordRefusedAsync(BraratiaDbContext db, string kind, string operation,
        string reference, decimal amount, string? error, CancellationToken ct = default)
    {
        db.StagedOperations.Add(New(kind, operation, Guid.NewGuid(), reference, amount, StagedOperationOutcomes.Error, error));
        await db.SaveChangesAsync(ct);
    }

    private static StagedOperation New(string kind, string operation, Guid clientKey, string reference,
        decimal amount, string outcome, string? error) => new()
    {
        ClientKey = clientKey,
        Kind = kind,
        Operation = operation,
        Reference = reference ?? string.Empty,
        Amount = amount,
        Outcome = outcome,
        LastError = error ?? string.Empty,
        RequestedAtUtc = DateTime.UtcNow,
        SystemModifiedAt = DateTime.UtcNow,
    };
}
