// Stand-in for the ERP the till talks to (Business Central, a whole host program): the part of
// OData's query language the till sends ($filter, $orderby). A plain stand-in, not the ERP.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace ErpStandIn;

/// <summary>
/// Evaluates the OData query options the till's client sends: $filter with eq, ne, gt, ge, lt,
/// le, and, or, not, parentheses and contains/startswith/endswith; $orderby with asc/desc.
/// A field named ...Filter is a flow filter, as on the ERP: "locationFilter eq 'X'" selects no
/// rows but sets the filter the set's computed fields are worked out under.
/// </summary>
public static class ODataQuery
{
    /// <summary>An operand: a row field, or a literal (quoted literals compare as text).</summary>
    private sealed record Operand(string? Field, string? Literal, bool Quoted);

    public static Func<JsonObject, bool> Filter(string expression, Dictionary<string, string> flowFilters)
    {
        var parser = new Parser(Tokenize(expression), flowFilters);
        var predicate = parser.Or();
        if (!parser.AtEnd) throw new FormatException($"Unexpected '{parser.Peek}' in $filter");
        return predicate;
    }

    public static IEnumerable<JsonObject> OrderBy(IEnumerable<JsonObject> rows, string orderBy)
    {
        IOrderedEnumerable<JsonObject>? ordered = null;
        foreach (var clause in orderBy.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            var parts = clause.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool desc = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
            var comparer = Comparer<string?>.Create((a, b) => Compare(a, b, quoted: false));
            Func<JsonObject, string?> key = r => ErpData.Text(r, parts[0]);
            ordered = ordered is null
                ? (desc ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer))
                : (desc ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer));
        }
        return ordered ?? rows;
    }

    /// <summary>
    /// Orders two values: as numbers when both are numbers, as times when both are times, else
    /// as text ignoring case. A quoted literal always compares as text. Null sorts first.
    /// </summary>
    private static int Compare(string? a, string? b, bool quoted)
    {
        if (a is null || b is null) return a is null ? (b is null ? 0 : -1) : 1;
        if (!quoted)
        {
            if (decimal.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var da)
                && decimal.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out var db))
                return da.CompareTo(db);
            if (a.Contains('-') && b.Contains('-')
                && DateTimeOffset.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var ta)
                && DateTimeOffset.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var tb))
                return ta.CompareTo(tb);
            if (Guid.TryParse(a, out var ga) && Guid.TryParse(b, out var gb)) return ga.CompareTo(gb);
        }
        return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
    }

    private static List<(string Text, bool Quoted)> Tokenize(string s)
    {
        var tokens = new List<(string, bool)>();
        for (int i = 0; i < s.Length;)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c is '(' or ')' or ',') { tokens.Add((c.ToString(), false)); i++; continue; }
            if (c == '\'')
            {
                var sb = new StringBuilder();
                for (i++; ; i++)
                {
                    if (i >= s.Length) throw new FormatException("Unterminated string in $filter");
                    if (s[i] == '\'' && i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i++; }
                    else if (s[i] == '\'') { i++; break; }
                    else sb.Append(s[i]);
                }
                tokens.Add((sb.ToString(), true));
                continue;
            }
            int start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] is not ('(' or ')' or ',' or '\'')) i++;
            tokens.Add((s[start..i], false));
        }
        return tokens;
    }

    private sealed class Parser(List<(string Text, bool Quoted)> tokens, Dictionary<string, string> flowFilters)
    {
        private int _pos;
        public bool AtEnd => _pos >= tokens.Count;
        public string Peek => AtEnd ? "" : tokens[_pos].Text;

        private bool Accept(string word)
        {
            if (AtEnd || tokens[_pos].Quoted || !tokens[_pos].Text.Equals(word, StringComparison.OrdinalIgnoreCase)) return false;
            _pos++;
            return true;
        }

        private void Expect(string word)
        {
            if (!Accept(word)) throw new FormatException($"Expected '{word}' in $filter, found '{Peek}'");
        }

        public Func<JsonObject, bool> Or()
        {
            var left = And();
            while (Accept("or")) { var l = left; var r = And(); left = row => l(row) || r(row); }
            return left;
        }

        private Func<JsonObject, bool> And()
        {
            var left = Unary();
            while (Accept("and")) { var l = left; var r = Unary(); left = row => l(row) && r(row); }
            return left;
        }

        private Func<JsonObject, bool> Unary()
        {
            if (Accept("not")) { var inner = Unary(); return row => !inner(row); }
            if (Accept("("))
            {
                var inner = Or();
                Expect(")");
                return inner;
            }
            foreach (var fn in new[] { "contains", "startswith", "endswith" })
            {
                // Only contains, startswith and endswith are recognised here, unlike OData, which
                // also has functions such as tolower, length and indexof. A filter like
                // "tolower(name) eq 'x'" therefore reads tolower as a field and '(' as its
                // operator, and fails with a FormatException.
                if (_pos + 1 < tokens.Count && tokens[_pos + 1].Text == "(" && Accept(fn))
                {
                    Expect("(");
                    var field = Next();
                    Expect(",");
                    var value = Next();
                    Expect(")");
                    return row =>
                    {
                        var a = Value(row, field) ?? "";
                        var b = Value(row, value) ?? "";
                        return fn switch
                        {
                            "contains" => a.Contains(b, StringComparison.OrdinalIgnoreCase),
                            "startswith" => a.StartsWith(b, StringComparison.OrdinalIgnoreCase),
                            _ => a.EndsWith(b, StringComparison.OrdinalIgnoreCase),
                        };
                    };
                }
            }
            var left = Next();
            var op = AtEnd ? "" : tokens[_pos++].Text.ToLowerInvariant();
            var right = Next();
            if (op == "eq" && left.Field?.EndsWith("Filter", StringComparison.OrdinalIgnoreCase) == true && right.Field is null)
            {
                flowFilters[left.Field] = right.Literal ?? "";
                return _ => true;
            }
            bool quoted = left.Quoted || right.Quoted;
            // Only the six comparison operators exist in this stub. OData's in and has and its
            // arithmetic operators such as add or mul fall to the default arm, so "price add 5 gt
            // 10" throws Unknown operator 'add' while the filter is parsed.
            Func<int, bool> test = op switch
            {
                "eq" => c => c == 0, "ne" => c => c != 0,
                "gt" => c => c > 0, "ge" => c => c >= 0,
                "lt" => c => c < 0, "le" => c => c <= 0,
                _ => throw new FormatException($"Unknown operator '{op}' in $filter"),
            };
            return row => test(Compare(Value(row, left), Value(row, right), quoted));
        }

        private Operand Next()
        {
            if (AtEnd) throw new FormatException("Unexpected end of $filter");
            var (text, quoted) = tokens[_pos++];
            if (quoted) return new(null, text, true);
            if (text is "null") return new(null, null, false);
            bool literal = char.IsDigit(text[0]) || text[0] is '-' or '+' || text is "true" or "false" || Guid.TryParse(text, out _);
            return literal ? new(null, text, false) : new(text, null, false);
        }

        private static string? Value(JsonObject row, Operand o) => o.Field is null ? o.Literal : ErpData.Text(row, o.Field);
    }
}
