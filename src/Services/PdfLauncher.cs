using System.Diagnostics;

namespace BRARATIA.App.Services;

public static class PdfLauncher
{
    /// <summary>
    /// Tried in this order; the first browser that starts wins, and the default viewer is used only
    /// when both fail.
    /// </summary>
    private static readonly string[] FallbackBrowsers = { "msedge", "chrome" };

    // Returnerar true om någon metod kunde startas, annars false.
    public static bool TryOpenOrPrint(string pdfPath, string method)
    {
        // The comparison ignores case, so "print" and "PRINT" also take the print path; any other
        // value, null included, falls through to opening.
        if (string.Equals(method, "Print", StringComparison.OrdinalIgnoreCase))
        {
            // Direkt utskrift via Windows-skrivardrivrutin.
            return TryShellExecute(pdfPath, "print");
        }

        // Först webbläsare: Edge/Chrome.
        foreach (string app in FallbackBrowsers)
            if (TryLaunchBrowser(app, pdfPath))
                return true;

        // Fallback — Windows standardprogram för PDF.
        if (TryShellExecute(pdfPath, null))
            return true;

        return false;
    }

    private static bool TryShellExecute(string pdfPath, string? verb)
    {
        // Med verb körs processen dold: utskriften ska inte visa något eget fönster.
        try
        {
            var psi = new ProcessStartInfo { FileName = pdfPath, UseShellExecute = true };
            if (verb is not null)
            {
                psi.Verb = verb;
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
            }
            Process.Start(psi);
            return true;
        }
        catch { return false; }
    }

    /// <summary>
    /// Quotes the path so spaces in it stay one argument; success only means the process started,
    /// not that the PDF displayed.
    /// </summary>
    private static bool TryLaunchBrowser(string exeName, string pdfPath)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = exeName,
                Arguments = $"\"{pdfPath}\"",
                UseShellExecute = true,
            });
            return true;
        }
        catch { return false; }
    }
}
