using BRARATIA.App.Data;
using Microsoft.EntityFrameworkCore;

namespace BRARATIA.App.Services;

/// <summary>Enforces an item unit's quantity rounding precision on the till.</summary>
/// <remarks>A quantity that is not a multiple of the precision is refused before anything is keyed. A precision of
/// zero on a whole-unit unit is 1; see <see cref="IsWholeUnit"/></remarks>
public static class QuantityPrecision
{
    /// <summary>Up to five decimals, trailing zeros dropped; rendered with InvariantCulture so the message is the
    /// same on every till.</summary>
    private const string PrecisionFormat = "0.#####";

    /// <summary>True when <paramref name="unitOfMeasure"/> is a whole-unit unit -- a piece or box item, never sold as a
    /// fraction of itself. A unit outside this list gets no enforcement here.</summary>
    public static bool IsWholeUnit(string? unitOfMeasure) => (unitOfMeasure ?? string.Empty).Trim().ToUpperInvariant() switch
    {
        "PCS" or "PKG" or "PKT" or "SET" or "BOX" or "BTL" or "BAG" or "BDL" or "NOS" or "UNT" or "CAN"
            or "CTN" or "JAR" or "DZN" or "KIT" or "TIN"
        or "PC" or "EA" or "BX" or "NO" or "PK" or "PR" or "RL" or "DZ" or "CS"
        or "PIECE" or "BOXES" or "UNITS" or "PAIRS" or "PAILS" or "PACKS" or "ROLLS" or "TUBES"
            or "DOZEN" or "DRUMS" or "CRATE" or "CASES" or "PIECES" or "NUMBER" or "BOTTLE"
            or "PACKET" or "CARTON" or "BUNDLE" or "CRATES" or "EACH" or "SETS" or "UNIT"
        or "CANS" or "CASE" or "PACK" or "PKTS" or "PAIR" or "PAIL" or "BAGS" or "ROLL" or "JARS"
            or "TUBE" or "TINS" or "KITS" or "DRUM" or "NUMBERS" or "BOTTLES"
            or "PACKETS" or "CARTONS" or "BUNDLES" => true,
        _ => false,
    };

    /// <summary>The precision to enforce: the cached value, or 1 when empty and <see cref="IsWholeUnit"/> says a
    /// whole unit. Returns 0 (no enforcement) for a non-positive cache on any other unit.</summary>
    public static decimal Effective(decimal precision, string? unitOfMeasure)
        => precision > 0 ? precision : IsWholeUnit(unitOfMeasure) ? 1 : 0;

    /// <summary>True when <paramref name="quantity"/> is an exact multiple of <paramref name="precision"/>; a
    /// non-positive precision (no enforcement) is vacuously satisfied.</summary>
    public static bool IsMultiple(decimal quantity, decimal precision)
        => precision <= 0 || quantity % precision == 0;

    /// <summary>The precision rendered for messages.</summary>
    public static string Text(decimal precision)
        => precision.ToString(PrecisionFormat, System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>A refusal ready to show the cashier, or null when the quantity is acceptable.</summary>
    public static string? Refuse(string itemNo, string unitOfMeasure, decimal quantity, decimal precision)
    {
        // A zero cached precision on a whole-unit unit becomes 1, so 2.5 PCS is refused while 2.5
        // on an unlisted unit passes.
        var effective = Effective(precision, unitOfMeasure);
        // Decimal remainder is exact: 0.75 % 0.25 is 0, so it passes, while 0.7 % 0.25 is 0.2, so
        // it is refused.
        return IsMultiple(quantity, effective)
            ? null
            : string.Format(System.Globalization.CultureInfo.InvariantCulture, BRARATIA.App.Services.CustomerOrderReasons.QuantityNotMultipleOfPrecision, itemNo, Text(effective), unitOfMeasure);
    }

    /// <summary>Loads every cached precision for the given (item, UoM) keys in one query. Missing keys (a UoM without
    /// a synced value) are simply absent from the map.</summary>
    public static async Task<Dictionary<string, decimal>> LoadAsync(BraratiaDbContext db, IEnumerable<(string ItemNo, string UnitOfMeasureCode)> units, CancellationToken ct = default)
    {
        // Only item numbers go to the query, so rows for every unit of those items come back; the
        // map is then keyed by item and unit together.
        var itemNos = units.Select(u => u.ItemNo).Where(n => !string.IsNullOrEmpty(n)).Distinct().ToList();
        var rows = await db.ItemUnitsOfMeasure.AsNoTracking()
            .Where(u => itemNos.Contains(u.ItemNo))
            .Select(u => new { u.ItemNo, Code = u.Code, u.QtyRoundingPrecision })
            .ToListAsync(ct);
        // Grouping by the case-insensitive key keeps the first row when two codes differ only in
        // case, because ToDictionary would throw on the duplicate.
        return rows.GroupBy(r => Key(r.ItemNo, r.Code), StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().QtyRoundingPrecision, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The effective precision for the key, from <paramref name="precisions"/> or 0 when absent.</summary>
    public static decimal Of(IReadOnlyDictionary<string, decimal> precisions, string itemNo, string unitOfMeasure)
        => Effective(precisions.TryGetValue(Key(itemNo, unitOfMeasure), out var p) ? p : 0, unitOfMeasure);
    /// <summary>
    /// Must build the same "item|unit" text that LoadAsync used, or Of never finds a cached value
    /// and falls back to 0.
    /// </summary>
    private static string Key(string itemNo, string unitOfMeasure) => itemNo + "|" + unitOfMeasure;
}
