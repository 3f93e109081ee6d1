/*
 * Answers two script-side lookups: each opens a fresh DI scope, queries the EF Core context, and
 * returns anonymous objects serialized with the shared JsonOptions. Sales persons come back as a
 * bare array, while transfer lines are wrapped in a success envelope so that failures reach the
 * caller as JSON.
 */
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using BRARATIA.App.Data;
using BRARATIA.App.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace BRARATIA.App.Services;

/// <summary>
/// Minimal COM bridge exposed to the HTML warehouse cockpit via WebView2
/// AddHostObjectToScript. JS calls these methods; result is JSON string.
/// </summary>
public partial class BraratiaBridge
{
    /// <summary>
    /// An unknown store gives an empty JSON array, and query exceptions propagate because nothing
    /// is caught here.
    /// </summary>
    public async Task<string> GetSalesPersons(string? storeId)
    {
        // A scope per call means the DbContext is disposed when the method returns.
        using var scope = _scopeFactory.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
        var list = await db.SalesPersons
            .Where(sp => sp.Store == storeId && !sp.Blocked)
            .OrderBy(sp => sp.Code)
            .Select(sp => new { code = sp.Code, name = sp.Name })
            .ToListAsync();
        return JsonSerializer.Serialize(list, JsonOptions);
    }

    public async Task<string> GetTransferOrderDetail(string documentNo)
    {
        try
        {
            using var scope = _scopeFactory.CreateScope();
            var db = scope.ServiceProvider.GetRequiredService<BraratiaDbContext>();
            // An unknown documentNo still yields success with an empty lines array.
            var lines = await db.TransferOrderLines.Where(l => l.DocumentNo == documentNo).OrderBy(l => l.LineNo)
                .Select(l => new { lineNo = l.LineNo, itemNo = l.ItemNo, description = l.Description, variantCode = l.VariantCode, unitOfMeasure = l.UnitOfMeasureCode, quantity = l.Quantity, quantityShipped = l.QuantityShipped, quantityReceived = l.QuantityReceived, outstandingQuantity = l.OutstandingQuantity, qtyToShip = l.QtyToShip, qtyToReceive = l.QtyToReceive })
                .ToListAsync();
            return JsonSerializer.Serialize(new { success = true, lines }, JsonOptions);
        }
        catch (Exception ex) { return JsonSerializer.Serialize(new { success = false, error = ex.Message, lines = Array.Empty<object>() }, JsonOptions); }
    }
}
