/*
 * Data shapes for creating, shipping, receiving and posting transfer orders, plus records pulled
 * for offline use. They hold no logic: the ship and receive requests each pair an order line
 * number with a quantity, and the pulled records all derive from PullDtoBase.
 */
namespace BRARATIA.App.Services.Sync;

/// <summary>Anlage-Body fuer eine TO-Zeile.</summary>
public sealed record CreateTransferOrderLineDto
{
    /// <summary>
    /// Every string on this record starts empty, so a field left unset reads as an empty string
    /// rather than null.
    /// </summary>
    public string DocumentNo { get; set; } = string.Empty;
    public string ItemNo { get; set; } = string.Empty;
    public string VariantCode { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public decimal Quantity { get; set; }
    /// <summary>
    /// Nothing here ties QtyToShip to Quantity or limits either value.
    /// </summary>
    public decimal QtyToShip { get; set; }
    public string UnitOfMeasureCode { get; set; } = string.Empty;
}

/// <summary>Nummer eines angelegten Transfer-Auftrags.</summary>
public sealed class TransferOrderNoDto
{
    /// <summary>
    /// This is a class, not a record, so two instances with the same No compare unequal. No starts
    /// null.
    /// </summary>
    public string No { get; set; }
}

/// <summary>Ship-Body je Zeile.</summary>
public sealed record ShipLineRequest
{
    public int LineNo { get; set; }
    public decimal Qty { get; set; }
}

/// <summary>Receive-Body je Zeile.</summary>
public sealed record ReceiveLineRequest
{
    public int LineNo { get; set; }
    public decimal Qty { get; set; }
}

/// <summary>Post-Antwort eines Transfer-Auftrags.</summary>
public sealed record TransferPostResult
{
    /// <summary>
    /// Strings here start null, unlike the line creation record.
    /// </summary>
    public string DocumentNo { get; set; }
    public Guid ClientKey { get; set; }
    public string Status { get; set; }
    public bool Queued { get; set; }
}

// ===================================================== Offline-Pull-DTOs (1.0.30.0)

/// <summary>Verkaeufer-Element.</summary>
public sealed record SalesPersonDto : PullDtoBase
{
    public string Code { get; set; }
    public string Name { get; set; }
    public string Store { get; set; }
    public decimal CommissionPct { get; set; }
    public bool Blocked { get; set; }
}

/// <summary>Filial-Override-Regel.</summary>
public sealed record StoreOverrideRuleDto : PullDtoBase
{
    public string StoreId { get; set; }
    public string SecurityOperation { get; set; }
    public string PermissionSet { get; set; }
    public decimal ThresholdPct { get; set; }
}

/// <summary>BC-User&lt;-&gt;Mitarbeiter.</summary>
public sealed record UserStaffLinkDto : PullDtoBase
{
    public string UserId { get; set; }
    public int StaffCode { get; set; }
}

/// <summary>Filial-Lager-Mapping.</summary>
public sealed record StoreFulfillmentLocationDto : PullDtoBase
{
    public string StoreId { get; set; }
    public string LocationCode { get; set; }
    public string LocationName { get; set; }
}
