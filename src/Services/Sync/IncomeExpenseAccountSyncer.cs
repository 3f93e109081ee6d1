/*
 * Pulls income and expense accounts from Business Central into the local cache through the shared
 * pull syncer base, identifying each row by store id plus reason code. PrepareAsync empties the
 * local table and clears this entity's stored cursor. The key methods treat a null key part as an
 * empty string, and Apply sets the name and maps the option type to Income or Expense.
 */
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services.Sync;

// ============================================================
// IncomeExpenseAccount
// PK: StoreId + ReasonCode
// ============================================================
public sealed class IncomeExpenseAccountSyncer : PullSyncerBase<IncomeExpenseAccountDto, IncomeExpenseAccount>
{
    public override string EntityName => "IncomeExpenseAccounts";
    public override string EntitySet => "posIncomeExpenseAccounts";
    protected override bool PurgesDevSeed => true;

    protected override DbSet<IncomeExpenseAccount> Set(BraratiaDbContext db) => db.IncomeExpenseAccounts;

    protected override async Task PrepareAsync(BraratiaDbContext db, CancellationToken ct)
    {
        // Removes all local accounts and resets the cursor, so the pull starts over.
        await db.IncomeExpenseAccounts.ExecuteDeleteAsync(ct);

        // ExecuteDeleteAsync has already run as one set-based delete outside the change tracker,
        // whereas clearing LastCursor below is only tracked and is persisted when the context is
        // saved.
        var state = await db.SyncStates
            .FirstOrDefaultAsync(x => x.EntityName == EntityName, ct);
        if (state is not null)
        {
            state.LastCursor = null;
        }
    }

    /// <summary>
    /// Joins the two key parts with a bar, so store "S1" and reason "TIP" give "S1|TIP"; a null
    /// part concatenates as nothing.
    /// </summary>
    protected override string BusinessKeyOf(IncomeExpenseAccountDto dto)
        => dto.StoreId + "|" + dto.ReasonCode;

    /// <summary>
    /// Null key parts become empty strings, the same values ApplyKeys stores, so a DTO with a null
    /// reason code matches a row saved with an empty one.
    /// </summary>
    protected override Task<IncomeExpenseAccount?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, IncomeExpenseAccountDto dto, CancellationToken ct)
        => db.IncomeExpenseAccounts
            .FirstOrDefaultAsync(x => x.StoreId == (dto.StoreId ?? "")
                                 && x.ReasonCode == (dto.ReasonCode ?? ""), ct);

    protected override bool KeysMatch(IncomeExpenseAccount existing, IncomeExpenseAccountDto dto)
        => existing.StoreId == (dto.StoreId ?? "") && existing.ReasonCode == (dto.ReasonCode ?? "");

    protected override void ApplyKeys(IncomeExpenseAccount e, IncomeExpenseAccountDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.ReasonCode = dto.ReasonCode ?? string.Empty;
    }

    protected override void Apply(IncomeExpenseAccount e, IncomeExpenseAccountDto dto)
    {
        e.Name = dto.Name ?? string.Empty;
        // The decoded option is compared with "Expense" ignoring case; any other value, including
        // null or an unknown option, becomes Income.
        e.Type = string.Equals(BcOption.Decode(dto.Type), nameof(IncomeExpenseType.Expense), StringComparison.OrdinalIgnoreCase)
            ? IncomeExpenseType.Expense
            : IncomeExpenseType.Income;
    }
}
