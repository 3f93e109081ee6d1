// Stand-in for the ERP the till talks to (Business Central, a whole host program): the tables it
// holds. Not the ERP itself; a plain stand-in that lets the till's own code run.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ErpStandIn;

/// <summary>
/// The stand-in's tables: entity-set name -> rows, loaded from a JSON file (an object whose
/// properties are set names holding arrays of rows) and kept in memory. Field names match
/// without regard to case, as the ERP's do.
/// </summary>
public sealed class ErpData
{
    public static readonly JsonNodeOptions NodeOptions = new() { PropertyNameCaseInsensitive = true };

    private readonly Dictionary<string, List<JsonObject>> _sets = new(StringComparer.OrdinalIgnoreCase);
    private DateTime _lastStamp = DateTime.MinValue;

    /// <summary>Held while a request reads or writes the tables.</summary>
    public object Gate { get; } = new();

    public static ErpData Load(string path)
    {
        var data = new ErpData();
        var root = JsonNode.Parse(File.ReadAllText(path), NodeOptions) as JsonObject
                   ?? throw new InvalidDataException($"{path}: expected an object of entity sets");
        foreach (var (name, rows) in root)
        {
            var set = data.Set(name);
            foreach (var row in rows as JsonArray ?? throw new InvalidDataException($"{path}: '{name}' is not an array"))
                set.Add(data.Stamped(Parse(row!.ToJsonString())));
        }
        return data;
    }

    public static JsonObject Parse(string json) =>
        JsonNode.Parse(json, NodeOptions) as JsonObject ?? throw new JsonException("expected a JSON object");

    public bool HasSet(string name) => _sets.ContainsKey(name);

    /// <summary>The rows of <paramref name="name"/>, creating the set when the ERP's own logic first writes to it.</summary>
    public List<JsonObject> Set(string name)
    {
        if (!_sets.TryGetValue(name, out var rows)) _sets[name] = rows = new List<JsonObject>();
        return rows;
    }

    /// <summary>A copy of the rows of <paramref name="name"/> (empty when the set is unknown).</summary>
    public IReadOnlyList<JsonObject> Rows(string name)
    {
        lock (Gate)
            return _sets.TryGetValue(name, out var rows) ? rows.Select(r => Parse(r.ToJsonString())).ToList() : [];
    }

    /// <summary>A modification time later than every one handed out before, so "gt cursor" never skips a write.</summary>
    public string Stamp()
    {
        var now = DateTime.UtcNow;
        now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMillisecond));
        _lastStamp = now > _lastStamp ? now : _lastStamp.AddMilliseconds(1);
        return _lastStamp.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
    }

    /// <summary>Gives a row the ERP's system fields where it lacks them.</summary>
    public JsonObject Stamped(JsonObject row)
    {
        if (string.IsNullOrEmpty(Text(row, "systemId"))) row["systemId"] = Guid.NewGuid().ToString();
        var stamp = Stamp();
        if (string.IsNullOrEmpty(Text(row, "systemCreatedAt"))) row["systemCreatedAt"] = stamp;
        if (string.IsNullOrEmpty(Text(row, "systemModifiedAt"))) row["systemModifiedAt"] = stamp;
        return row;
    }

    public void Touch(JsonObject row) => row["systemModifiedAt"] = Stamp();

    public JsonObject Insert(string set, JsonObject row)
    {
        row.Remove("systemModifiedAt");
        Set(set).Add(Stamped(row));
        return row;
    }

    public JsonObject? Find(string set, string field, string? value) =>
        Set(set).FirstOrDefault(r => string.Equals(Text(r, field), value, StringComparison.OrdinalIgnoreCase));

    public JsonObject? FindById(string set, Guid id) =>
        Set(set).FirstOrDefault(r => Guid.TryParse(Text(r, "systemId"), out var g) && g == id);

    /// <summary>
    /// The next number of a series kept in <paramref name="field"/> of <paramref name="set"/>:
    /// one above the highest number already held under <paramref name="prefix"/>, zero-padded to
    /// <paramref name="width"/> digits.
    /// </summary>
    public string NextNo(string set, string field, string prefix, int width = 6)
    {
        long max = 0;
        foreach (var row in Set(set))
            if (Text(row, field) is { } v && v.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                && long.TryParse(v[prefix.Length..], NumberStyles.None, CultureInfo.InvariantCulture, out var n))
                max = Math.Max(max, n);
        return prefix + (max + 1).ToString(CultureInfo.InvariantCulture).PadLeft(width, '0');
    }

    /// <summary>One <paramref name="step"/> above the highest integer in <paramref name="field"/> of the rows that <paramref name="scope"/> keeps.</summary>
    public int NextInt(string set, string field, int step = 1, Func<JsonObject, bool>? scope = null)
    {
        int max = 0;
        foreach (var row in Set(set).Where(scope ?? (_ => true)))
            if (int.TryParse(Text(row, field), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n))
                max = Math.Max(max, n);
        return max + step;
    }

    /// <summary>A field's value as text: strings as they are, numbers and booleans in JSON form, null when absent.</summary>
    public static string? Text(JsonObject row, string field) => Text(row[field]);

    public static string? Text(JsonNode? node) => node switch
    {
        null => null,
        JsonValue v when v.TryGetValue(out string? s) => s,
        JsonValue v => v.ToJsonString(),
        _ => node.ToJsonString(),
    };

    public static decimal Number(JsonObject row, string field) =>
        decimal.TryParse(Text(row, field), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0m;
}
