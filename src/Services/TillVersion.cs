using System;
using System.Reflection;

namespace BRARATIA.App.Services;

/// <summary>
/// Einheitlich normalisierte App-Version.
///
/// Quelle ist die <c>&lt;InformationalVersion&gt;</c> der Assembly; fehlt sie, wird
/// die Assembly-Version verwendet. Build-Metadaten nach <see cref="MetadataSeparator"/>
/// werden auf <see cref="RevisionLength"/> Zeichen gekürzt, die Gesamtlänge auf
/// <see cref="MaxLength"/> Zeichen begrenzt.
/// </summary>
public static class TillVersion
{
    public const int MaxLength = 20;

    /// <summary>
    /// Resolves to 7, so metadata keeps seven characters after the separator.
    /// </summary>
    public const int RevisionLength = MaxLength - 13;

    public const char MetadataSeparator = '+';

    /// <summary>Normalisierte AssemblyInformationalVersion der POS-App.</summary>
    public static string Current
    {
        get
        {
            Assembly assembly = typeof(TillVersion).Assembly;
            string? informational = assembly
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?
                .InformationalVersion;

            return Format(informational, assembly.GetName().Version);
        }
    }

    public static string Format(string? informationalVersion, Version? assemblyVersion)
    {
        // A blank or whitespace-only informational version falls back to the assembly version; if
        // both are missing the result is the empty string.
        string raw = string.IsNullOrWhiteSpace(informationalVersion)
            ? assemblyVersion?.ToString() ?? string.Empty
            : informationalVersion.Trim();

        // Only the first separator counts. Everything after it is treated as metadata, including
        // any further separators.
        int plus = raw.IndexOf(MetadataSeparator, StringComparison.Ordinal);
        if (plus >= 0)
        {
            string rev = raw[(plus + 1)..];
            // Example: "1.4.2+abcdef0123456" becomes "1.4.2+abcdef0". Metadata of seven characters
            // or fewer is left unchanged.
            if (rev.Length > RevisionLength)
                raw = raw[..(plus + 1 + RevisionLength)];
        }

        // The length cap is applied after metadata trimming, so a long version part can still cut
        // into or drop the metadata.
        if (raw.Length <= MaxLength) return raw;

        return raw[..MaxLength];
    }
}
