/*
 * Fixed text values for staged operations: six kinds of work (transfer, cash entry, customer,
 * shift, receipt, order payment) and four outcomes, Pending, Posted, Error and Stuck.
 */
using System.Net.Http;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Serilog;

namespace BRARATIA.App.Services.Sync;

public static class StagedOperationKinds
{
    public const string Transfer = "Transfer";
    public const string CashEntry = "CashEntry";
    public const string Customer = "Customer";
    public const string Shift = "Shift";
    public const string Receipt = "Receipt";
    public const string OrderPayment = "OrderPayment";
}

public static class StagedOperationOutcomes
{
    public const string Pending = "Pending";
    public const string Posted = "Posted";
    public const string Error = "Error";
    public const string Stuck = "Stuck";
}
