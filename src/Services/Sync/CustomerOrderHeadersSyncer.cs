using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services.Sync;

/// <summary>
/// Pulls <c>DataverseOdata.posCustomerOrderHeaders</c> — Business Central
/// SALES ORDER headers — into the local cache. Each row is keyed by
/// <see cref="CustomerOrderHeader.SalesOrderNo"/>.
///
/// <para><c>FulfillmentStatus</c>, <c>PrepaymentAmountInvoiced</c> and
/// <c>BalanceDue</c> come from BC. <see cref="CustomerOrderStatuses.FromBusinessCentral"/>
/// maps the BC fulfillment status to the POS status.
/// </para>
/// </summary>
public sealed class CustomerOrderHeadersSyncer : PullSyncerBase<CustomerOrderHeaderDto, CustomerOrderHeader>
{
    public override string EntityName => "CustomerOrderHeaders";
    public override string EntitySet => "posCustomerOrderHeaders";

    protected override bool UseDeltaSync => true;

    protected override DbSet<CustomerOrderHeader> Set(BraratiaDbContext db) => db.CustomerOrderHeaders;
    /// <summary>
    /// A missing order number maps to the empty string here, in the match query, in KeysMatch and
    /// in ApplyKeys alike, so all four treat a null key the same way; change one and the others
    /// must follow.
    /// </summary>
    protected override string BusinessKeyOf(CustomerOrderHeaderDto dto) => dto.SalesOrderNo ?? string.Empty;

    protected override Task<CustomerOrderHeader?> MatchByBusinessKeyAsync(
        BraratiaDbContext db, CustomerOrderHeaderDto dto, CancellationToken ct) =>
        db.CustomerOrderHeaders.FirstOrDefaultAsync(h => h.SalesOrderNo == (dto.SalesOrderNo ?? ""), ct);

    protected override bool KeysMatch(CustomerOrderHeader existing, CustomerOrderHeaderDto dto) =>
        existing.SalesOrderNo == (dto.SalesOrderNo ?? "");

    protected override void ApplyKeys(CustomerOrderHeader e, CustomerOrderHeaderDto dto) =>
        e.SalesOrderNo = dto.SalesOrderNo ?? string.Empty;

    /// <summary>
    /// Apply writes every non-key field from the DTO on each pull, so a local edit to these fields
    /// is replaced by BC's value on the next sync, except where noted below.
    /// </summary>
    protected override void Apply(CustomerOrderHeader e, CustomerOrderHeaderDto dto)
    {
        e.StoreId = dto.StoreId ?? string.Empty;
        e.StaffId = dto.StaffId;
        e.StaffName = dto.StaffName ?? string.Empty;
        e.CustomerNo = dto.CustomerNo ?? string.Empty;
        e.CustomerName = dto.CustomerName ?? string.Empty;
        e.OrderDate = dto.OrderDate ?? string.Empty;
        e.IsLayaway = dto.IsLayaway;
        e.IsCustomerOrder = dto.IsCustomerOrder;
        e.DepositPercentage = dto.DepositPercentage;
        e.LayawayMinDepositPct = dto.LayawayMinDepositPct;
        e.AmountIncludingVAT = dto.AmountIncludingVAT;
        // Payment method / optional store-issued receipt number captured at deposit.
        // Only overwrite when BC actually returned a value (preserve the local one
        // otherwise).
        if (!string.IsNullOrWhiteSpace(dto.PaymentMethodCode)) e.PaymentMethodCode = dto.PaymentMethodCode;
        if (!string.IsNullOrWhiteSpace(dto.PosReceiptNo)) e.PosReceiptNo = dto.PosReceiptNo;
        e.FulfillmentStatus = CustomerOrderStatuses.FromBusinessCentral(dto.FulfillmentStatus);
        // BC's own amounts are authoritative. BalanceDue falls back to
        // AmountIncludingVAT − PrepaymentAmountInvoiced only when the API yields none.
        if (dto.PrepaymentAmountInvoiced.HasValue)
            e.PrepaymentAmountInvoiced = dto.PrepaymentAmountInvoiced.Value;
        // Worked fallback: AmountIncludingVAT 120 with PrepaymentAmountInvoiced 30 and no
        // BalanceDue from BC gives 90. It runs only while the cached balance is still 0, so a
        // balance that is already set is never recomputed.
        if (dto.BalanceDue.HasValue)
            e.BalanceDue = dto.BalanceDue.Value;
        else if (e.BalanceDue == 0m && e.AmountIncludingVAT > 0m)
            e.BalanceDue = e.AmountIncludingVAT - e.PrepaymentAmountInvoiced;
    }
}
