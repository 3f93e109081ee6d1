/*
 * Keeps a local table of open sales invoices in step with the remote API in three ways. The first
 * is a cursor-based delta pull. The second re-fetches rows still marked open in batches, either
 * for all rows or for one order. The third replaces an order's invoices from an order JSON
 * payload. Every path funnels rows through UpsertAsync, which matches on InvoiceNo, copies fields
 * via Apply and saves. The pull and the rechecks filter server-side with InvoiceNoFilter or a
 * modified-at cursor.
 */
using System.Text.Json;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using BRARATIA.App.Services.Sync;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>API-only snapshot of open Sales Invoices per scope (Layaway orders + A-xx prepayment).</summary>
public static class CustomerOrderInvoiceCache
{
    public const string EntityName = "CustomerOrderInvoices";
    public const string EntitySet = "posCustomerOrderInvoices";
    public const string InvoiceNoField = "invoiceNo";
    /// <summary>
    /// Caps one pull at 500 × 20 = 10,000 rows; anything beyond that waits for the next call, which
    /// starts from the advanced cursor.
    /// </summary>
    private const int PageSize = 500;
    private const int MaxPages = 20;
    private const int RecheckBatchSize = 20;
    public const string OrderInvoicesKey = "invoices";

    /// <summary>
    /// Null strings from the DTO become empty strings, and RefreshedAt is stamped on every copy.
    /// </summary>
    public static void Apply(CustomerOrderInvoice e, CustomerOrderInvoiceDto dto)
    {
        e.SalesOrderNo = dto.SalesOrderNo ?? string.Empty;
        e.CustomerNo = dto.CustomerNo ?? string.Empty;
        e.CustomerName = dto.CustomerName ?? string.Empty;
        e.PostingDate = dto.PostingDate ?? string.Empty;
        e.InvoiceAmount = dto.InvoiceAmount;
        e.AmountRemaining = dto.AmountRemaining;
        e.IsOpen = dto.IsOpen;
        e.PendingPaymentAmount = dto.PendingPaymentAmount;
        e.StoreId = dto.StoreId ?? string.Empty;
        e.RefreshedAt = DateTime.UtcNow;
    }

    public static async Task UpsertAsync(
        BraratiaDbContext db,
        IEnumerable<CustomerOrderInvoiceDto> items,
        CancellationToken ct = default)
    {
        foreach (var dto in items)
        {
            // Rows without an invoice number are skipped, since InvoiceNo is the match key.
            if (String.IsNullOrWhiteSpace(dto.InvoiceNo))
                continue;

            // The Local check comes first so that a batch repeating an InvoiceNo reuses the entity
            // added earlier but not yet saved, instead of adding a duplicate.
            var e = db.CustomerOrderInvoices.Local.FirstOrDefault(i => i.InvoiceNo == dto.InvoiceNo)
                    ?? await db.CustomerOrderInvoices.FirstOrDefaultAsync(i => i.InvoiceNo == dto.InvoiceNo, ct);
            if (e is null)
            {
                e = new CustomerOrderInvoice { InvoiceNo = dto.InvoiceNo };
                db.CustomerOrderInvoices.Add(e);
            }

            Apply(e, dto);
            e.SystemModifiedAt = DateTime.UtcNow;
        }

        await db.SaveChangesAsync(ct);
    }

    public static async Task PullDeltaAsync(
        BraratiaDbContext db,
        IBcApiClient api,
        string companyId,
        CancellationToken ct = default)
    {
        // The state is tracked, so cursor updates made below are persisted by the SaveChangesAsync
        // inside UpsertAsync.
        var state = await db.SyncStates.FirstOrDefaultAsync(s => s.EntityName == EntityName, ct);
        var cursor = state?.LastCursor;

        for (var page = 0; page < MaxPages; page++)
        {
            var delta = await api.GetDeltaAsync<CustomerOrderInvoiceDto>(
                companyId, EntitySet, cursor, PageSize, null, ct);

            if (delta.Items is null || delta.Items.Count == 0)
                break;

            if (delta.MaxSystemModifiedAt is { } maxMod)
            {
                // Forcing UTC kind makes the "O" format emit a trailing Z, so the next request's
                // cursor is unambiguous.
                cursor = DateTime.SpecifyKind(maxMod, DateTimeKind.Utc).ToString("O");
                if (state is not null)
                {
                    state.LastCursor = cursor;
                    state.LastRunUtc = DateTime.UtcNow;
                    state.LastSuccessUtc = DateTime.UtcNow;
                }
            }

            await UpsertAsync(db, delta.Items, ct);

            // A page shorter than 500 rows is treated as the last one.
            if (delta.Items.Count < PageSize)
                break;
        }
    }

    public static async Task RecheckOpenAsync(
        BraratiaDbContext db,
        IBcApiClient api,
        string companyId,
        CancellationToken ct = default)
    {
        // Only rows still marked open that have either a remaining balance or a pending payment
        // are re-fetched.
        var openList = await db.CustomerOrderInvoices.AsNoTracking()
            .Where(i => (i.IsOpen && i.AmountRemaining > 0)
                        || (i.IsOpen && i.PendingPaymentAmount > 0))
            .Select(i => i.InvoiceNo)
            .ToListAsync(ct);

        // For example, 45 open invoices produce three requests of 20, 20 and 5 invoice numbers,
        // each sent with no cursor and an OR filter.
        foreach (var chunk in openList.Chunk(RecheckBatchSize))
        {
            var delta = await api.GetDeltaAsync<CustomerOrderInvoiceDto>(
                companyId, EntitySet, null, PageSize, InvoiceNoFilter(chunk), ct);

            if (delta.Items is { Count: > 0 })
                await UpsertAsync(db, delta.Items, ct);
        }
    }

    public static async Task RecheckOpenForOrderAsync(
        BraratiaDbContext db,
        IBcApiClient api,
        string companyId,
        string orderNo,
        CancellationToken ct = default)
    {
        var openList = await db.CustomerOrderInvoices.AsNoTracking()
            .Where(i => i.SalesOrderNo == orderNo
                        && ((i.IsOpen && i.AmountRemaining > 0)
                            || (i.IsOpen && i.PendingPaymentAmount > 0)))
            .Select(i => i.InvoiceNo)
            .ToListAsync(ct);

        foreach (var chunk in openList.Chunk(RecheckBatchSize))
        {
            var delta = await api.GetDeltaAsync<CustomerOrderInvoiceDto>(
                companyId, EntitySet, null, PageSize, InvoiceNoFilter(chunk), ct);

            if (delta.Items is { Count: > 0 })
                await UpsertAsync(db, delta.Items, ct);
        }
    }

    private static readonly JsonSerializerOptions OrderInvoiceJson = new()
    {
        PropertyNameCaseInsensitive = true,
    };

    public static async Task<bool> ReplaceForOrderAsync(
        BraratiaDbContext db,
        string orderNo,
        JsonElement order,
        CancellationToken ct = default)
    {
        // Returns false without touching the database unless the payload is an object holding an
        // "invoices" array.
        if (String.IsNullOrWhiteSpace(orderNo)
            || order.ValueKind != JsonValueKind.Object
            || !order.TryGetProperty(OrderInvoicesKey, out var arr)
            || arr.ValueKind != JsonValueKind.Array)
            return false;

        var items = JsonSerializer.Deserialize<List<CustomerOrderInvoiceDto>>(arr.GetRawText(), OrderInvoiceJson)
                    ?? [];
        // Every payload row is forced onto this order, whatever the JSON says.
        foreach (var item in items)
            item.SalesOrderNo = orderNo;

        await UpsertAsync(db, items, ct);

        // Comparison ignores case. An empty array leaves the set without real numbers, so every
        // cached row for the order becomes an orphan and is deleted.
        var current = items.Select(i => i.InvoiceNo ?? String.Empty)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var cached = await db.CustomerOrderInvoices
            .Where(i => i.SalesOrderNo == orderNo)
            .ToListAsync(ct);
        var orphans = cached.Where(i => !current.Contains(i.InvoiceNo)).ToList();
        if (orphans.Count > 0)
        {
            db.CustomerOrderInvoices.RemoveRange(orphans);
            await db.SaveChangesAsync(ct);
        }

        return true;
    }

    /// <summary>
    /// For example, ["A-1","O'B"] gives "(invoiceNo eq 'A-1' or invoiceNo eq 'O''B')", with single
    /// quotes doubled.
    /// </summary>
    public static string InvoiceNoFilter(IEnumerable<string> invoiceNos)
        => "(" + String.Join(" or ",
            invoiceNos.Select(n => $"{InvoiceNoField} eq '{n.Replace("'", "''")}'")) + ")";
}
