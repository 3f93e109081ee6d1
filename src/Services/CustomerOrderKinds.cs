/*
 * Reads customer-order and system-line flags from POS order JSON and supplies the filter for
 * listed order headers.
 */
using System.Linq.Expressions;
using System.Text.Json;
using BRARATIA.App.Data.Entities;

namespace BRARATIA.App.Services;

/// <summary>JSON keys for POS <c>fetchOrder</c> / <c>fetchOrderForEdit</c> on <see cref="CustomerOrderHeader"/>.</summary>
public static class CustomerOrderKinds
{
    public const string IsCustomerOrderKey = "isCustomerOrder";
    public const string IsSystemLineKey = "isSystemLine";

    /// <summary>
    /// Only a JSON true or false overrides the caller's value; a missing key, null or a string
    /// keeps current.
    /// </summary>
    public static bool ReadIsCustomerOrder(JsonElement order, bool current)
    {
        return order.TryGetProperty(IsCustomerOrderKey, out var flag)
               && (flag.ValueKind == JsonValueKind.True || flag.ValueKind == JsonValueKind.False)
            ? flag.GetBoolean()
            : current;
    }

    /// <summary>
    /// Anything other than a literal true, including absence, counts as not a system line.
    /// </summary>
    public static bool ReadIsSystemLine(JsonElement line)
        => line.TryGetProperty(IsSystemLineKey, out var flag)
           && flag.ValueKind == JsonValueKind.True;

    /// <summary>
    /// Defined as an expression tree so that EF Core can translate it into a query.
    /// </summary>
    public static readonly Expression<Func<CustomerOrderHeader, bool>> Listed =
        h => h.IsCustomerOrder || h.IsLayaway;
}
