// Stand-in for the receipt printer behind IReceiptPrintDevice (the program's WpfReceiptPrintDevice
// drives the Windows spooler, which needs WPF and a printer). This one "prints" by writing every page
// image it is given to a folder, one PNG per page, so a run without a printer can be looked at.
using BRARATIA.App.Services;

namespace BRARATIA.Stubs.PrintDevice;

public sealed class FolderReceiptPrintDevice : IReceiptPrintDevice
{
    private readonly int _dpi;
    private int _jobs;

    public FolderReceiptPrintDevice(string folder, int dpi = 203)
    {
        Folder = folder;
        _dpi = dpi;
    }

    public string Folder { get; }

    /// <summary>The one printer this device offers: the folder's name.</summary>
    public string PrinterName => Path.GetFileName(Path.TrimEndingDirectorySeparator(Folder));

    public async Task<PrintOutcome> PrintImagesAsync(IReadOnlyList<byte[]> pages, string jobName)
    {
        var job = $"{Interlocked.Increment(ref _jobs):D4}-{Safe(jobName)}";
        try
        {
            Directory.CreateDirectory(Folder);
            for (var i = 0; i < pages.Count; i++)
                await File.WriteAllBytesAsync(Path.Combine(Folder, $"{job}-p{i + 1}.png"), pages[i]);
            return PrintOutcome.Printed;
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            return PrintOutcome.PrinterUnavailable;
        }
    }

    public Task<int> GetPrintDpiAsync() => Task.FromResult(_dpi);

    /// <summary>There is no screen to show it on: the PDF is copied into the folder's "opened" subfolder.</summary>
    public void OpenPdf(string pdfPath)
    {
        var opened = Directory.CreateDirectory(Path.Combine(Folder, "opened")).FullName;
        File.Copy(pdfPath, Path.Combine(opened, Path.GetFileName(pdfPath)), overwrite: true);
    }

    public IReadOnlyList<InstalledPrinter> GetInstalledPrinters() => [new InstalledPrinter(PrinterName, true)];

    public async Task PrintTestPageAsync(string printerName)
    {
        if (printerName is not null && printerName != PrinterName)
            throw new InvalidOperationException($"Printer '{printerName}' was not found.");
        Directory.CreateDirectory(Folder);
        await File.WriteAllTextAsync(Path.Combine(Folder, $"{Interlocked.Increment(ref _jobs):D4}-test-page.txt"),
            $"BRARATIA test page\n{PrinterName}\n{DateTime.Now:g}\n{_dpi} dpi\n");
    }

    private static string Safe(string name) =>
        string.Concat(name.Select(c => char.IsAsciiLetterOrDigit(c) || c is '-' or '_' ? c : '_'));
}
