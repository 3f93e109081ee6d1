/*
 * Turns a till's cart and tenders into a stored retail transaction. CompleteSaleAsync first
 * refuses bad input: an empty or all-voided cart, quantity precision, stock, customer and deposit
 * rules, and payment totals. It then reserves transaction and receipt numbers and recomputes every
 * amount from the lines through DiscountMath. From those amounts it builds the transaction header,
 * its lines, its payment lines and the cash drawer ledger rows, all written by one
 * SaveChangesAsync on the shared context. Customer orders and layaways are then listed as pending,
 * and GetTransactionAsync reads a stored transaction back with its lines and payments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

public class SaleCompletionService : ISaleCompletionService
{
    private readonly BraratiaDbContext _db;
    private readonly ILogger<SaleCompletionService> _logger;
    private readonly ILocalSettingsService _settings;
    private readonly INumberSeriesService _numbers;
    /// <summary>
    /// Optional dependency, null when the constructor receives none; CompleteSaleAsync checks it
    /// before calling.
    /// </summary>
    private readonly IStockAvailabilityService? _stock;

    public SaleCompletionService(BraratiaDbContext db, ILogger<SaleCompletionService> logger,
        ILocalSettingsService settings, INumberSeriesService numbers,
        IStockAvailabilityService? stock = null)
    {
        _db = db;
        _logger = logger;
        _settings = settings;
        _numbers = numbers;
        _stock = stock;
    }

    public async Task<CompleteSaleResult> CompleteSaleAsync(CompleteSaleRequest request)
    {
        // Each refusal up to the number reservation returns a failed result rather than throwing,
        // and nothing has been added to the context by then.
        if (request.Lines.Count == 0)
        {
            return new CompleteSaleResult { Success = false, ErrorReason = "Cart is empty" };
        }

        // A cart of only voided lines has nothing to sell, so it is refused.
        if (request.Lines.All(l => l.Voided))
        {
            return new CompleteSaleResult { Success = false, ErrorReason = "Cart has no non-voided lines" };
        }

        // Only these lines go through the precision and stock checks. The pricing loops below walk
        // request.Lines by index instead, so voided lines keep their position.
        var activeLines = request.Lines.Where(l => !l.Voided).ToList();

        // Quantity-precision check: every active line must respect its item's
        // per-UoM precision. Voided lines are skipped; the sign does not matter.
        var precisions = await QuantityPrecision.LoadAsync(_db,
            activeLines.Select(l => (l.ItemNo, l.UnitOfMeasure)));
        // Refuse yields a message or null for each line, and FirstOrDefault keeps the first
        // message, so only the earliest offending line is reported. Math.Abs lets return lines
        // with negative quantities pass the same precision rule.
        var sub = activeLines.Select(l => QuantityPrecision.Refuse(
            l.ItemNo, l.UnitOfMeasure, Math.Abs(l.Quantity),
            QuantityPrecision.Of(precisions, l.ItemNo, l.UnitOfMeasure))).FirstOrDefault(r => r != null);
        if (sub is not null)
        {
            return new CompleteSaleResult { Success = false, ErrorReason = sub };
        }

        // Refuse the whole sale before any number is reserved or record written
        // if the stock check fails. Without a stock service the sale is allowed.
        if (_stock is not null)
        {
            // Quantities are passed with their sign, along with variant, QtyPerUom and location
            // for each active line. A failed check returns its Message as the refusal reason.
            var stockCheck = await _stock.CheckAsync(
                request.StoreId,
                request.Lines.Where(l => !l.Voided).Select(l =>
                    new StockRequestLine(l.ItemNo, l.VariantCode, l.UnitOfMeasure, l.Quantity,
                        l.QtyPerUom, l.LocationCode)));
            if (!stockCheck.Ok)
            {
                return new CompleteSaleResult { Success = false, ErrorReason = stockCheck.Message };
            }
        }

        // ----- Derive financial totals from the lines itself, NOT from the request -----
        var lineCount = request.Lines.Count;
        // lineExp: each line's gross amount incl. tax. ownDiscIncl: the line's own
        // discount incl. tax. A voided line contributes zero to every subtotal.
        var lineExp = new double[lineCount];
        var ownDiscIncl = new double[lineCount];
        for (var i = 0; i < lineCount; i++)
        {
            var ln = request.Lines[i];
            if (ln.Voided) { lineExp[i] = 0; ownDiscIncl[i] = 0; continue; }
            // Example: QtyPerUom 12 and UnitPriceExclTax 2.50 with no UomPriceBasis give
            // netPerBase 30.00 per unit of measure. UomPriceBasis, when set, replaces the unit
            // price.
            var uomFactor = ln.QtyPerUom <= 0m ? 1d : (double)ln.QtyPerUom;
            var unitBasis = (double)(ln.UomPriceBasis ?? ln.UnitPriceExclTax);
            var netPerBase = uomFactor * unitBasis;
            var rate = (double)ln.TaxRate;
            lineExp[i] = DiscountMath.LineGrossInclTax((double)ln.Quantity, netPerBase, rate);
            // The line's own discount is flagged as applicable only when a reason code is present
            // and the percentage is positive. That flag is passed alongside the percentage and
            // amount.
            ownDiscIncl[i] = DiscountMath.OwnDiscountInclTax(
                ln.LineDiscountReasonCode is not null && ln.LineDiscountPct > 0m,
                (double)ln.LineDiscountPct, (double)ln.LineDiscountAmount, lineExp[i], rate);
        }

        // This is the subtotal after line discounts, incl. tax, rounded to cents once after
        // summing. The transaction discount percentage is applied to this value.
        double subtotalExInclEx = 0;
        for (var i = 0; i < lineCount; i++) subtotalExInclEx += lineExp[i] - ownDiscIncl[i];
        subtotalExInclEx = DiscountMath.RoundToCents(subtotalExInclEx);

        // A positive percentage wins over the fixed amount: 10% of a 150.00 subtotal gives 15.00,
        // whatever TransactionDiscountAmount holds.
        var txnDiscAmount = DiscountMath.RoundToCents(request.TransactionDiscountPct > 0m
            ? subtotalExInclEx * (double)request.TransactionDiscountPct / 100.0
            : (double)request.TransactionDiscountAmount);

        // Proportional share of the transaction discount, from the line's expanded amount.
        var share = DiscountMath.Apportion(txnDiscAmount, lineExp.Select((g, i) => (g, request.Lines[i].Voided)).ToList());

        // Store-funded part of any tender discount, apportioned over what remains
        // of each line after its own discount and its transaction-discount share.
        var storeFundedTotal = request.Payments.Sum(p => Math.Min(p.StoreFundedDiscount, p.TenderDiscount));
        // Each payment counts at most its TenderDiscount as store-funded: StoreFundedDiscount 5
        // with TenderDiscount 3 counts 3. The apportioned lists stay index-aligned with
        // request.Lines, so share[i] and storeFunded[i] belong to line i.
        var storeFunded = DiscountMath.ApportionToLargest((double)storeFundedTotal,
            lineExp.Select((g, i) => (g - ownDiscIncl[i] - share[i], request.Lines[i].Voided)).ToList());

        // Running totals stay in double across lines and are each rounded to cents only once,
        // after the loop.
        double amountExclTax = 0, lineDiscountTotal = 0, taxAmount = 0, grossInclTax = 0;
        var transactionLines = new List<RetailTransactionLine>();
        for (var i = 0; i < lineCount; i++)
        {
            var ln = request.Lines[i];
            if (ln.Voided)
            {
                // A voided line is still stored with its quantity and void reason but with every
                // money field zero. Because of this, LineNo i + 1 matches its position in the
                // request.
                transactionLines.Add(new RetailTransactionLine
                {
                    LineNo = i + 1,
                    ItemNo = ln.ItemNo,
                    Description = ln.Description,
                    UnitOfMeasure = ln.UnitOfMeasure,
                    VariantCode = ln.VariantCode,
                    Quantity = ln.Quantity,
                    UnitPriceExclTax = 0m,
                    LineDiscountPct = 0m,
                    LineDiscountAmount = 0m,
                    LineAmountExclTax = 0m,
                    TaxRate = 0m,
                    TaxAmount = 0m,
                    LineAmountInclTax = 0m,
                    Voided = true,
                    LineStatus = RetailLineStatus.Void,
                    TransactionType = RetailLineTransactionType.Void,
                    PosStatus = RetailLinePosStatus.Paid,
                    VoidReasonCode = ln.VoidReasonCode,
                    VoidReasonComment = ln.VoidReasonComment,
                    SystemId = Guid.NewGuid(),
                    SystemModifiedAt = DateTime.UtcNow
                });
                continue;
            }

            // The line's own discount, its transaction-discount share and its store-funded share
            // are applied together to the gross incl. tax. The split yields excl.-tax gross,
            // discount, tax and net incl. tax, which feed both the line record and the running
            // totals.
            var split = DiscountMath.SplitInclTaxLine(lineExp[i], ownDiscIncl[i] + share[i] + storeFunded[i], (double)ln.TaxRate);

            amountExclTax += split.GrossExclTax;
            lineDiscountTotal += split.DiscountExclTax;
            taxAmount += split.TaxAmount;
            grossInclTax += split.NetInclTax;

            transactionLines.Add(new RetailTransactionLine
            {
                LineNo = i + 1,
                ItemNo = ln.ItemNo,
                Description = ln.Description,
                UnitOfMeasure = ln.UnitOfMeasure,
                VariantCode = ln.VariantCode,
                Quantity = ln.Quantity,
                UnitPriceExclTax = ln.UnitPriceExclTax,
                LineDiscountPct = ln.LineDiscountPct,
                LineDiscountAmount = (decimal)split.DiscountExclTax,
                LineDiscountReasonCode = ln.LineDiscountReasonCode,
                LineDiscountOverrideStaffId = ln.LineDiscountOverrideStaffId,
                LineAmountExclTax = (decimal)split.GrossExclTax,
                TaxRate = ln.TaxRate,
                TaxAmount = (decimal)split.TaxAmount,
                LineAmountInclTax = (decimal)split.NetInclTax,
                LineStatus = RetailLineStatus.Sale,
                TransactionType = RetailLineTransactionType.Sales,
                PosStatus = RetailLinePosStatus.Paid,
                SystemId = Guid.NewGuid(),
                SystemModifiedAt = DateTime.UtcNow
            });
        }

        var amountExclTaxDec = DiscountMath.RoundToCents((decimal)amountExclTax);
        var lineDiscountTotalDec = DiscountMath.RoundToCents((decimal)lineDiscountTotal);
        var taxAmountDec = DiscountMath.RoundToCents((decimal)taxAmount);
        var grossInclTaxDec = DiscountMath.RoundToCents((decimal)grossInclTax);

        // Tender discount: the sum of each tender's own TenderDiscount minus the
        // store-funded portion, which is already inside the line amounts.
        var tenderDiscountTotal = request.Payments.Sum(p => p.TenderDiscount) - storeFundedTotal;
        // When several tenders carry a payment discount percentage, the last non-zero one is kept;
        // the result is zero when none does.
        var paymentDiscountPct = request.Payments
            .Where(p => p.PaymentDiscountPct != 0m)
            .Select(p => p.PaymentDiscountPct)
            .LastOrDefault();
        // Example: grossInclTaxDec 97.00, already net of 3 store-funded, with tender discounts 3
        // and 2 gives tenderDiscountTotal 2 and amountInclTax 95.00.
        var amountInclTax = grossInclTaxDec - tenderDiscountTotal;

        // ----- Server-side payment-total validation -----
        var cashCode = await ResolveCashCodeAsync(request.StoreId);
        var cashApplied = request.Payments
            .Where(p => ExpectedCashCalculator.IsCash(p.PaymentMethodCode, cashCode))
            .Sum(p => p.AmountApplied);

        decimal roundedOff;
        // Cash rounding is looked up only when some cash was applied. RoundedOff stores what
        // CashRounding returns for that cash amount and unit.
        if (cashApplied == 0m)
        {
            roundedOff = 0m;
        }
        else
        {
            var cashUnit = await CashRounding.UnitAsync(_db, _settings);
            roundedOff = CashRounding.RoundedOff(cashApplied, cashUnit);
        }

        // Half a cent of slack absorbs rounding: applying 100.004 against 100.00 due passes, but
        // 100.01 does not.
        const decimal paymentCoverageTolerance = 0.005m;
        var totalApplied = request.Payments.Sum(p => p.AmountApplied);
        decimal balanceDue = 0; // partial payment for a customer order / layaway (see below)
        if (request.IsCustomerOrder || request.IsLayaway)
        {
            // A customer order or layaway may apply less than the full amount: the
            // payment is the deposit and the unpaid balance stays on the record.
            if (string.IsNullOrWhiteSpace(request.CustomerNo))
            {
                return new CompleteSaleResult
                {
                    Success = false,
                    ErrorReason = "Customer is required to create a customer order"
                };
            }

            // An explicit DepositAmount wins over DepositPercentage, and with neither set the
            // required deposit is zero. Example: 25% of 200.00 due gives 50.00, rounded to cents
            // with banker's rounding.
            var requiredDeposit = request.DepositAmount > 0m
                ? request.DepositAmount
                : request.DepositPercentage > 0m
                    ? Math.Round(amountInclTax * request.DepositPercentage / 100m, 2, MidpointRounding.ToEven)
                    : 0m;
            // With the tolerance, 49.996 applied against a 50.00 deposit still passes.
            if (totalApplied < requiredDeposit - paymentCoverageTolerance)
            {
                return new CompleteSaleResult
                {
                    Success = false,
                    ErrorReason = $"Deposit payment ({MoneyText.Amount(totalApplied)}) is less than required deposit ({MoneyText.Amount(requiredDeposit)})"
                };
            }

            // Paying more than the total leaves a balance of zero rather than a negative one.
            balanceDue = Math.Max(0m, amountInclTax - totalApplied);
        }
        else if (Math.Abs(totalApplied - amountInclTax) > paymentCoverageTolerance)
        {
            // A regular sale must match the amount due within the tolerance in either direction,
            // so both over- and under-payment are refused.
            return new CompleteSaleResult
            {
                Success = false,
                ErrorReason = $"Payment total ({MoneyText.Amount(totalApplied)}) does not match amount due ({MoneyText.Amount(amountInclTax)})"
            };
        }

        // ----- Server-side write -----
        var transactionNo = string.Empty;
        // Idempotency key is required, so always generate
        var idempotencyKey = Guid.NewGuid().ToString();

        string receiptNo;
        try
        {
            // Numbers are reserved only after every check above has passed, transaction number
            // first, then receipt number, both per store.
            transactionNo = await _numbers.ReserveNextAsync(NumberCounterType.Transaction, request.StoreId);
            receiptNo = await _numbers.ReserveNextAsync(NumberCounterType.Receipt, request.StoreId);
        }
        catch (DeviceNotBoundException unbound)
        {
            // Only an unbound device is caught here; any other exception from the number series
            // reaches the caller.
            _logger.LogError(unbound, "Sale refused — this till has no bound POS device, so it cannot issue a number.");
            return new CompleteSaleResult
            {
                Success = false,
                ErrorReason = "This till is not bound to a POS device, so it cannot issue a document number. "
                    + "Bind the till to its device in Settings (or ask an administrator to assign one) and try again."
            };
        }

        // One local timestamp is shared by the header, the payment lines and the drawer rows,
        // while transaction lines use UTC for SystemModifiedAt.
        var now = DateTime.Now;

        // Prefer the device this till is bound to over the one in the request.
        var deviceId = await _settings.GetAsync("pos.deviceId") is { Length: > 0 } bound
            ? bound
            : request.DeviceId;

        var customerNo = request.CustomerNo;
        var customerName = request.CustomerName;

        // Without a customer, the store's POS customer profile is used when set. The name then
        // comes from that customer record if it exists; otherwise the request's name is kept.
        if (string.IsNullOrWhiteSpace(customerNo))
        {
            var storeRecord = await _db.Stores.FirstOrDefaultAsync(s => s.Id == request.StoreId);
            if (!string.IsNullOrWhiteSpace(storeRecord?.PosCustomerProfile))
            {
                customerNo = storeRecord.PosCustomerProfile;
                var customer = await _db.Customers.FirstOrDefaultAsync(c => c.No == customerNo);
                customerName = customer?.Name ?? customerName;
            }
        }

        // Layaway takes precedence over customer order for DocumentType. DepositAmount records the
        // explicit deposit if it is positive, otherwise the total applied.
        var transaction = new RetailTransaction
        {
            No = transactionNo,
            IdempotencyKey = idempotencyKey,
            DocumentType = request.IsLayaway ? DocumentType.Layaway
                : request.IsCustomerOrder ? DocumentType.CustomerOrder : DocumentType.Sale,
            ReceiptNo = receiptNo,
            StoreId = request.StoreId,
            ShiftId = request.ShiftId,
            StaffId = request.StaffId,
            DeviceId = deviceId,
            Drawer = request.DrawerId,
            PostingDateTime = now,
            AmountExclTax = amountExclTaxDec,
            LineDiscountTotal = lineDiscountTotalDec,
            TransactionDiscountAmount = DiscountMath.RoundToCents(0m),
            TransactionDiscountReasonCode = request.TransactionDiscountReasonCode,
            TransactionDiscountOverrideStaffId = request.TransactionDiscountOverrideStaffId,
            TaxAmount = taxAmountDec,
            AmountInclTax = amountInclTax,
            TenderDiscountAmount = tenderDiscountTotal,
            StoreFundedDiscountAmount = storeFundedTotal,
            PaymentDiscountPct = paymentDiscountPct,
            RoundedOff = roundedOff,
            PosStatus = PosStatus.Completed,
            CustomerNo = customerNo,
            CustomerName = customerName,
            SalesPersonCode = request.SalesPersonCode,
            IsCustomerOrder = request.IsCustomerOrder,
            IsLayaway = request.IsLayaway,
            DepositPercentage = request.DepositPercentage,
            DepositAmount = request.DepositAmount > 0m ? request.DepositAmount : totalApplied,
            BalanceDue = balanceDue,
            RequestedDeliveryDate = request.RequestedDeliveryDate,
            ShipToCode = string.IsNullOrWhiteSpace(request.ShipToCode) ? null : request.ShipToCode.Trim(),
            ReceiptEmailAddress = string.IsNullOrWhiteSpace(request.ReceiptEmailAddress)
                ? null
                : request.ReceiptEmailAddress.Trim(),
            SystemId = Guid.NewGuid(),
            SystemModifiedAt = now
        };

        // Stamps the new number on each line and copies fulfillment fields by index. QtyToShip and
        // QtyToInvoice fall back to the line quantity when not positive, so QtyToShip 0 on a
        // quantity of 3 stores 3.
        for (int i = 0; i < transactionLines.Count; i++)
        {
            var line = transactionLines[i];
            line.TransactionNo = transactionNo;
            if (i < request.Lines.Count)
            {
                var reqLine = request.Lines[i];
                line.FulfillmentMethod = reqLine.FulfillmentMethod;
                line.LocationCode = reqLine.LocationCode;
                line.RequestedDeliveryDate = reqLine.RequestedDeliveryDate;
                line.QtyToShip = reqLine.QtyToShip > 0m ? reqLine.QtyToShip : reqLine.Quantity;
                line.QtyToInvoice = reqLine.QtyToInvoice > 0m ? reqLine.QtyToInvoice : reqLine.Quantity;
            }
        }
        transaction.Lines = transactionLines;

        // Each payment uses its own surcharge percentage
        var surchargeMethods = request.Payments.Select(p => p.PaymentMethodCode).Distinct().ToList();
        // This relies on each payment method code appearing at most once per store, since a
        // duplicate key makes ToDictionaryAsync throw.
        var surchargePcts = await _db.StorePaymentMethods
            .Where(m => m.StoreId == request.StoreId && surchargeMethods.Contains(m.PaymentMethodCode))
            .ToDictionaryAsync(m => m.PaymentMethodCode, m => m.SurchargePct);

        var paymentLineNo = 0;
        // ToList runs the projection exactly once, so the ++paymentLineNo counter numbers payments
        // 1, 2, 3 in request order. SurchargePct is filled only for a non-zero surcharge whose
        // method has a store setting, and is 0 otherwise. The stored TenderDiscount excludes the
        // store-funded part, matching the total above.
        var paymentLines = request.Payments.Select(p => new PaymentLine
        {
            TransactionNo = transactionNo,
            LineNo = ++paymentLineNo,
            PaymentMethodCode = p.PaymentMethodCode,
            AmountTendered = p.AmountTendered,
            AmountApplied = p.AmountApplied,
            ChangeGiven = p.ChangeGiven,
            SurchargeAmount = p.SurchargeAmount,
            SurchargePct = p.SurchargeAmount != 0m && surchargePcts.TryGetValue(p.PaymentMethodCode, out var pct)
                ? pct
                : 0m,
            TenderDiscount = p.TenderDiscount - Math.Min(p.StoreFundedDiscount, p.TenderDiscount),
            StoreFundedDiscount = Math.Min(p.StoreFundedDiscount, p.TenderDiscount),
            PaymentCurrency = p.ForeignCurrency ?? string.Empty,
            ExchangeRate = p.ForeignExchangeRate ?? 0m,
            ExchangeRateAmount = p.ForeignExchangeRateAmount ?? 0m,
            CardTypeCode = string.IsNullOrWhiteSpace(p.CardTypeCode) ? null : p.CardTypeCode,
            SystemId = Guid.NewGuid(),
            SystemModifiedAt = now
        }).ToList();
        transaction.Payments = paymentLines;

        // Mirror each cash tender that moved the drawer onto the local drawer
        // ledger in the same SaveChanges; a refund is written as a negative row.
        var isReturn = amountInclTax < 0m;
        foreach (var p in request.Payments)
        {
            if (!ExpectedCashCalculator.IsCash(p.PaymentMethodCode, cashCode))
            {
                continue;
            }
            // Cash tenders that applied nothing are skipped, so no zero-amount drawer row is
            // written.
            if (p.AmountApplied == 0m)
            {
                continue;
            }

            // Rows are only queued on the context here and are written by the SaveChangesAsync
            // below. Amounts are rounded to cents away from zero, and for a return the magnitude
            // is negated, so both 12.345 and -12.345 applied post -12.35.
            _db.LocalDrawerEntries.Add(
                new LocalDrawerEntry
                {
                    ShiftNo = request.ShiftId,
                    DrawerId = request.DrawerId,
                    DocumentType = isReturn ? "Return" : "Sale",
                    Description = isReturn
                        ? "Return " + receiptNo
                        : "Sale " + receiptNo,
                    PaymentMethod = p.PaymentMethodCode,
                    CurrencyCode = p.ForeignCurrency ?? string.Empty,
                    Amount = isReturn
                        ? -Math.Round(Math.Abs(p.AmountApplied), 2, MidpointRounding.AwayFromZero)
                        : Math.Round(p.AmountApplied, 2, MidpointRounding.AwayFromZero),
                    PostingDate = now.ToString("yyyy-MM-dd"),
                    PostingTime = now.ToString("HH:mm:ss"),
                    StaffId = request.StaffId,
                    StoreId = request.StoreId,
                    ReasonCode = "",
                    SyncedToBC = false,
                    CreatedAt = DateTime.UtcNow
                }
            );
        }

        try
        {
            _db.RetailTransactions.Add(transaction);
            _logger.LogInformation(
                "TransactionNo={TransactionNo}, ShiftId={ShiftId}, StoreId={StoreId}",
                transactionNo, request.ShiftId, request.StoreId);
            // One SaveChangesAsync writes the transaction, its lines and payments, and the drawer
            // rows queued above.
            await _db.SaveChangesAsync();
        }
        catch (Exception ex)
        {
            // Callers get a plain Exception carrying the inner exception's message when there is
            // one; the original exception is only in this log entry.
            _logger.LogError(ex, "SaveChanges failed");
            // Surface the actual error, not just the exception header
            throw new Exception(ex.InnerException?.Message ?? ex.Message);
        }

        // A sale taken as a customer order or layaway is listed with the orders at once, as
        // pending until Business Central has created the order.
        if (request.IsCustomerOrder || request.IsLayaway)
            await CustomerOrderPending.AddForReceiptAsync(_db, transaction, request.Payments.FirstOrDefault()?.PaymentMethodCode);

        // Builds a comma-separated list of method=amount pairs from the applied amounts, for the
        // completion log.
        var sumSummary = string.Join(", ",
            request.Payments.Select(p => p.PaymentMethodCode + "=" + MoneyText.Amount(p.AmountApplied)));

        _logger.LogInformation(
            "Sale {No} completed by staff {StaffId} in shift {ShiftId}: {LineCount} lines, total {Amount}, payments: {PaymentSummary}, receiptEmailAddress={ReceiptEmailAddress}",
            transactionNo, request.StaffId, request.ShiftId, request.Lines.Count, amountInclTax, sumSummary,
            request.ReceiptEmailAddress ?? "(null)");

        // The result carries the transaction number and the generated idempotency key; the receipt
        // number is not returned.
        return new CompleteSaleResult { Success = true, TransactionNo = transactionNo, IdempotencyKey = idempotencyKey };
    }

    public async Task<RetailTransaction?> GetTransactionAsync(string transactionNo)
    {
        // Read-only lookup: lines and payments load with the header, and the context does not
        // track the result. It returns null when no transaction has that number.
        return await _db.RetailTransactions
            .Include(t => t.Lines)
            .Include(t => t.Payments)
            .AsNoTracking()
            .FirstOrDefaultAsync(t => t.No == transactionNo);
    }

    /// <summary>
    /// The store's cash tender code — its tender whose default function matches
    /// <c>Cash</c>. Empty when the store has no such tender.
    /// </summary>
    private async Task<string> ResolveCashCodeAsync(string storeId)
    {
        // All of the store's tenders are loaded first and matched in memory. If several have the
        // cash role, the first in the returned order wins.
        var tenders = await _db.StorePaymentMethods
            .Where(m => m.StoreId == storeId)
            .Select(m => new { m.PaymentMethodCode, m.DefaultFunction })
            .ToListAsync();
        return tenders.FirstOrDefault(m => TenderRoleService.Matches(m.DefaultFunction, "Cash"))
            ?.PaymentMethodCode ?? string.Empty;
    }
}
