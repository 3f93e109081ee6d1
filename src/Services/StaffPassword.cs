using System.Security.Cryptography;
using System.Text;

namespace BRARATIA.App.Services;

// A staff password as the till keeps it: a salted PBKDF2 hash, never the password itself.
// A row stored before hashing keeps its plain value until the next staff sync rewrites it.

public static class StaffPassword
{
    private const string Prefix = "pbkdf2:";
    private const int Iterations = 100_000;

    public static string Hash(string password)
    {
        if (string.IsNullOrEmpty(password)) return string.Empty;
        var salt = RandomNumberGenerator.GetBytes(16);
        return Prefix + Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Derive(password, salt));
    }

    public static bool Matches(string stored, string given)
    {
        if (!stored.StartsWith(Prefix, StringComparison.Ordinal))
            return CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(stored), Encoding.UTF8.GetBytes(given ?? string.Empty));
        var parts = stored[Prefix.Length..].Split(':');
        return CryptographicOperations.FixedTimeEquals(Convert.FromBase64String(parts[1]), Derive(given ?? string.Empty, Convert.FromBase64String(parts[0])));
    }

    private static byte[] Derive(string password, byte[] salt)
        => Rfc2898DeriveBytes.Pbkdf2(password, salt, Iterations, HashAlgorithmName.SHA256, 32);
}
