/*
 * Declares immutable records that carry results, requests and paged change sets between services;
 * they hold data only.
 */
using Microsoft.Identity.Client;
using Serilog;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;

namespace BRARATIA.App.Services
{
    /// <summary>
    /// TransactionDiscountPct defaults to 0 when omitted; record equality compares Lines by
    /// reference, not by element.
    /// </summary>
    public sealed record BcResumeResultDto(
        bool Success,
        string DocumentNo,
        string CustomerNo,
        string CustomerName,
        string Comment,
        decimal TransactionDiscountAmount,
        IReadOnlyList<BcResumeLineDto> Lines,
        string Status,
        string Reason,
        decimal TransactionDiscountPct = 0m);

    /// <summary>
    /// DTO für einen Kassa-Einnahme-/Ausgabe-Vorgang.
    /// </summary>
    public sealed record IncomeExpenseRequest(
        Guid ClientKey,
        string ReasonCode,
        decimal Amount,
        string Notes,
        string ShiftNo = "",
        string DrawerId = "");

    public sealed record IncomeExpensePostResult(string AssignedDocumentNo, string Outcome, string ErrorText);

    /// <summary>
    /// NextLink defaults to null when the caller omits it.
    /// </summary>
    public sealed record DeltaResult<T>(
        IReadOnlyList<T> Items,
        System.DateTime? MaxSystemModifiedAt,
        string? NextLink = null);

    /// <summary>
    /// This record is not sealed, unlike the others here, so it can be derived from.
    /// </summary>
    public record BcCompany(string Id, string Name, string DisplayName);
}
