/*
 * Plain result records that carry data or error details between services and their callers; the
 * only behaviour is BcApiResult.Failure, which turns a caught exception into a failed result and
 * marks it as access denied when BcAccessDenied.Find returns a BcAccessDeniedException for that
 * exception.
 */
using System;

using BcAuthFailureReason     = BRARATIA.App.Services.BcAuthFailureReason;
using BcAccessDeniedException = BRARATIA.App.Services.BcAccessDeniedException;
using BcAccessDenied          = BRARATIA.App.Services.BcAccessDenied;

namespace BRARATIA.App.Services
{
    // =========================================================
    //  Types
    // =========================================================
    public record BcApiResult<T>
    {
        public bool Success { get; init; }
        public T? Data { get; init; }
        public int? StatusCode { get; init; }
        public string? ErrorMessage { get; init; }
        public bool AccessDenied { get; init; }
        public string? ReferenceId { get; init; }

        /// <summary>
        /// Data is never set here, so it stays at its default, and Success is always false.
        /// </summary>
        public static BcApiResult<T> Failure(Exception ex)
        {
            // The access-denied branch copies the status code, message and reference id from the
            // exception that Find returned.
            if (BcAccessDenied.Find(ex) is BcAccessDeniedException accessDenied)
            {
                return new()
                {
                    Success = false,
                    StatusCode = (int?)accessDenied.StatusCode,
                    ErrorMessage = accessDenied.Message,
                    AccessDenied = true,
                    ReferenceId = accessDenied.ReferenceId
                };
            }

            // Any other exception keeps only its message, so StatusCode and ReferenceId stay null
            // and AccessDenied stays false.
            return new() { Success = false, ErrorMessage = ex.Message };
        }
    }

    public record BcSignedInUser(string UserEmail, string DisplayName, string TenantId);

    public record BcAuthResult
    {
        public bool Success { get; init; }
        public BcSignedInUser? User { get; init; }
        public string? ErrorMessage { get; init; }
        public BcAuthFailureReason? FailureReason { get; init; }
    }

    public record VariantListing(string Code, string Description, decimal QtyByLocation);
    public record UomListing(string Code, decimal QtyPerUnitOfMeasure);

    /// <summary>
    /// Callers may omit PriceMissing, which then defaults to false.
    /// </summary>
    public record AddLineResolution(
        bool Ok, string? Error,
        string ItemNo, string VariantCode, string Description,
        string UnitOfMeasure, decimal UnitPriceExclTax, decimal TaxRate,
        bool PriceMissing = false);
}
