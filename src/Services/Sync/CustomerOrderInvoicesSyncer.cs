using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posCustomerOrderInvoices</c> — the BC Sales Invoice headers
/// posted against a sales order — into the local cache. This is what lets the POS know
/// whether the Business Central invoices for an order are settled: a Sales Invoice
/// carries <c>remaining_amount</c> (and the include-VAT <c>total</c>).
/// </summary>
public sealed class CustomerOrderInvoicesSyncer : PullSyncerBase<CustomerOrderInvoiceDto, CustomerOrderInvoice>
{
    public override string EntityName => "CustomerOrderInvoices";
    public override string EntitySet => "posCustomerOrderInvoices";

    // Incremental pull, so an invoice whose RemainingAmount drops to 0 on payment
    // is seen promptly.
    protected override bool UseDeltaSync => true;

    protected override DbSet<CustomerOrderInvoice> Set(BraratiaDbContext db) => db.CustomerOrderInvoices;

    /// <summary>
    /// Rows with a blank invoice number are dropped before matching, so no cache row is ever keyed
    /// by an empty number.
    /// </summary>
    protected override bool Accept(CustomerOrderInvoiceDto dto) => !string.IsNullOrWhiteSpace(dto.InvoiceNo);

    protected override string BusinessKeyOf(CustomerOrderInvoiceDto dto) => dto.InvoiceNo ?? string.Empty;

    protected override Task<CustomerOrderInvoice?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, CustomerOrderInvoiceDto dto, CancellationToken ct) =>
        db.CustomerOrderInvoices.FirstOrDefaultAsync(i => i.InvoiceNo == (dto.InvoiceNo ?? ""), ct);

    protected override bool KeysMatch(CustomerOrderInvoice existing, CustomerOrderInvoiceDto dto) =>
        existing.InvoiceNo == (dto.InvoiceNo ?? "");

    protected override void ApplyKeys(CustomerOrderInvoice e, CustomerOrderInvoiceDto dto) =>
        e.InvoiceNo = dto.InvoiceNo ?? string.Empty;

    protected override void Apply(CustomerOrderInvoice e, CustomerOrderInvoiceDto dto) =>
        CustomerOrderInvoiceCache.Apply(e, dto);

    /// <summary>
    /// After an invoice pull, re-checks the company's cached open invoices against
    /// BC through the API client, so a payment that settled an invoice is reflected
    /// locally. Skipped when the sync context carries no company.
    /// </summary>
    protected override async Task OnSyncCompletedAsync(
        SyncContext ctx,
        BraratiaDbContext db,
        Microsoft.Extensions.Logging.ILogger logger,
        CancellationToken ct)
    {
        // Without a company the recheck has nothing to scope to, so the pull result stands alone.
        if (string.IsNullOrEmpty(ctx.CompanyId))
        {
            return;
        }
        // Resolved per run from the context's services rather than injected, since syncers take no
        // constructor dependencies here.
        var api = ctx.Services.GetRequiredService<IBcApiClient>();
        // Runs after the pull has been applied, so invoices just pulled are part of the open set
        // being rechecked.
        await CustomerOrderInvoiceCache.RecheckOpenAsync(db, api, ctx.CompanyId, ct);
    }
}
