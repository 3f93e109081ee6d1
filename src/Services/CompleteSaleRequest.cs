using System;
using System.Collections.Generic;

namespace BRARATIA.App.Services;

/// <summary>
/// Everything <see cref="SaleService.CompleteSaleAsync"/> needs from the POS to finalise one
/// sale.
/// </summary>
public record CompleteSaleRequest(
    int StaffId,
    string StoreId,
    string ShiftId,
    string DeviceId,
    List<CompleteSaleLineDto> Lines,
    List<CompleteSalePaymentDto> Payments,
    decimal TransactionDiscountPct,
    decimal TransactionDiscountAmount,
    string? TransactionDiscountReasonCode,
    int? TransactionDiscountOverrideStaffId,
    string? CustomerNo = null,
    string? CustomerName = null,
    string DrawerId = "",
    string? ReceiptEmailAddress = null,
    string? SalesPersonCode = null,
    bool IsCustomerOrder = false,
    bool IsLayaway = false,
    decimal DepositPercentage = 0m,
    decimal DepositAmount = 0m,
    DateTime? RequestedDeliveryDate = null,
    string? ShipToCode = null);
