/*
 * Holds one register's shift reconciliation for a business date, cashier and tenders.
 */
namespace BRARATIA.App.Services;

public sealed record ShiftReconciliationPayload(string BusinessDate, string RegisterId, string CashierId, string CashierName, IReadOnlyList<ShiftReconciliationTenderPayload> Tenders);
