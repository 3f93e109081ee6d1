/*
 * Turns each _xHHHH_ escape into the character with that hex code, so "A_x0020_B" becomes "A B";
 * null becomes an empty string.
 */
using System.Text.RegularExpressions;

namespace BRARATIA.App.Services.Sync;

public static partial class BcOption
{
    private static readonly Regex Encoded = EncodedRegex();

    [GeneratedRegex("_x([0-9A-Fa-f]{4})_")]
    private static partial Regex EncodedRegex();

    public static string Decode(string value)
    {
        if (string.IsNullOrEmpty(value)) return value ?? string.Empty;
        return Encoded.Replace(value, m =>
            ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }
}
