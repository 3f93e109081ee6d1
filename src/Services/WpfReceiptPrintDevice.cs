/*
 * Sends receipt images and test pages to a Windows print queue, and opens PDFs in a window on the
 * UI thread. The print and resolution calls first read the configured receipt printer name from
 * local settings through a fresh DI scope; the test page does this only when it is given no name.
 * They then hand their spooler work to RunQueuedAsync, which admits one job at a time and runs it
 * on a new STA thread. Inside that work the queue is opened by name or as the default, its
 * resolution is read from its print ticket, and each PNG becomes a FixedPage built from bitmap
 * bands sized in device-independent units. Print and resolution failures are logged and become
 * PrinterUnavailable or the fallback dpi, while test-page failures reach the caller.
 */
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Web.WebView2.Wpf;

namespace BRARATIA.App.Services;

/// <summary>
/// The Windows spooler side of receipt printing. The printer is the local setting
/// <see cref="LocalSettingsKeys.ReceiptPrinterName"/>, or the Windows default printer when none is
/// chosen. Jobs run one at a time, each on its own STA thread (WPF printing needs one).
/// </summary>
public sealed class WpfReceiptPrintDevice : IReceiptPrintDevice
{
    /// <summary>The usual thermal receipt printer resolution, used when the printer cannot be asked.</summary>
    public const int FallbackDpi = 203;

    /// <summary>Tall receipt rasters are placed in bands of this many rows rather than as one bitmap.</summary>
    private const int BandHeightPx = 1024;

    /// <summary>
    /// Settings are read through a new scope on each call rather than through a service held for
    /// the device's lifetime.
    /// </summary>
    private readonly IServiceScopeFactory _scopeFactory;
    private readonly ILogger<WpfReceiptPrintDevice> _logger;
    /// <summary>
    /// A gate with one slot, shared by every RunQueuedAsync call, so a dpi query, a receipt job and
    /// a test page never work on the spooler at the same time.
    /// </summary>
    private readonly SemaphoreSlim _queue = new(1, 1);

    public WpfReceiptPrintDevice(IServiceScopeFactory scopeFactory, ILogger<WpfReceiptPrintDevice> logger)
    {
        _scopeFactory = scopeFactory;
        _logger = logger;
    }

    public async Task<PrintOutcome> PrintImagesAsync(IReadOnlyList<byte[]> pages, string jobName)
    {
        // The setting is read before the try, so a failure while reading it reaches the caller
        // instead of becoming PrinterUnavailable.
        var printerName = await ConfiguredPrinterAsync();
        try
        {
            return await RunQueuedAsync(() =>
            {
                using var queue = OpenQueue(printerName);
                // A missing queue, or one that reports an offline, error or not-available state,
                // is refused before any page is built, so no job is sent.
                if (queue is null || queue.IsOffline || queue.IsInError || queue.IsNotAvailable)
                {
                    _logger.LogWarning("Receipt printer {Printer} is unavailable", printerName ?? "(default)");
                    return PrintOutcome.PrinterUnavailable;
                }
                // Each page is sized from this dpi, so one image pixel lands on one printer dot.
                var dpi = DpiOf(queue);
                var document = new FixedDocument();
                foreach (var png in pages)
                    document.Pages.Add(new PageContent { Child = ImagePage(png, dpi) });
                Print(queue, document, jobName);
                return PrintOutcome.Printed;
            });
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Print job {Job} failed on {Printer}", jobName, printerName ?? "(default)");
            // Any exception from the job thread, such as a PNG that cannot be decoded or a spooler
            // error, ends here as PrinterUnavailable and is not rethrown.
            return PrintOutcome.PrinterUnavailable;
        }
    }

    public async Task<int> GetPrintDpiAsync()
    {
        var printerName = await ConfiguredPrinterAsync();
        try
        {
            return await RunQueuedAsync(() =>
            {
                using var queue = OpenQueue(printerName);
                // When no queue is found the result is 203 dpi with no error, and a spooler
                // exception caught below gives the same value.
                return queue is null ? FallbackDpi : DpiOf(queue);
            });
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Could not ask {Printer} for its resolution; using {Dpi} dpi", printerName ?? "(default)", FallbackDpi);
            return FallbackDpi;
        }
    }

    public IReadOnlyList<InstalledPrinter> GetInstalledPrinters()
    {
        using var server = new LocalPrintServer();
        // The default is matched by exact FullName here, while OpenQueue ignores case.
        var defaultName = LocalPrintServer.GetDefaultPrintQueue()?.FullName;
        // This runs on the calling thread, outside the job gate.
        return server.GetPrintQueues([EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections])
            .Select(q => new InstalledPrinter(q.FullName, q.FullName == defaultName))
            .ToList();
    }

    /// <summary>A null name prints on the configured (or default) printer. Failures are thrown for the caller to show.</summary>
    public async Task PrintTestPageAsync(string printerName)
    {
        // With no name given, the receipt setting decides; when the setting is blank too, the name
        // stays null and the Windows default queue is used.
        printerName ??= await ConfiguredPrinterAsync();
        await RunQueuedAsync(() =>
        {
            // The exception is thrown on the STA thread and reaches the caller through
            // RunQueuedAsync; it is also thrown when Windows has no default printer.
            using var queue = OpenQueue(printerName)
                ?? throw new InvalidOperationException($"Printer '{printerName ?? "(default)"}' was not found.");
            // The page is 280 by 200 DIPs, about 2.9 by 2.1 inches, and the text is wrapped to the
            // width less the 8-DIP margin on each side (280 - 16 = 264).
            var page = new FixedPage { Width = 280, Height = 200 };
            page.Children.Add(new TextBlock
            {
                Text = $"BRARATIA test page\n{queue.FullName}\n{DateTime.Now:g}\n{DpiOf(queue)} dpi",
                FontSize = 14,
                Margin = new Thickness(8),
                TextWrapping = TextWrapping.Wrap,
                Width = 264
            });
            var document = new FixedDocument();
            document.Pages.Add(new PageContent { Child = page });
            Print(queue, document, "BRARATIA test page");
            // The value only satisfies RunQueuedAsync's generic result and is discarded.
            return true;
        });
    }

    /// <summary>Shows the PDF in a WebView2 window over the POS, never behind it.</summary>
    public void OpenPdf(string pdfPath)
    {
        var app = Application.Current;
        // With no running WPF application nothing is shown and no error is raised. BeginInvoke
        // returns at once, so the window opens later on the UI thread.
        app?.Dispatcher.BeginInvoke(() =>
        {
            var view = new WebView2
            {
                CreationProperties = new CoreWebView2CreationProperties { UserDataFolder = MainWindow.WebViewDataFolder },
                Source = new Uri(Path.GetFullPath(pdfPath))
            };
            var window = new Window
            {
                Title = Path.GetFileName(pdfPath),
                Content = view,
                Owner = app.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Width = 600,
                Height = 800,
                Topmost = true
            };
            window.Show();
            window.Activate();
        });
    }

    private async Task<string?> ConfiguredPrinterAsync()
    {
        using var scope = _scopeFactory.CreateScope();
        var name = await scope.ServiceProvider.GetRequiredService<ILocalSettingsService>().GetAsync(LocalSettingsKeys.ReceiptPrinterName);
        // A blank or whitespace-only setting counts as no choice, so callers get null and use the
        // default queue.
        return string.IsNullOrWhiteSpace(name) ? null : name;
    }

    /// <summary>The named queue among the local and connected printers; the default queue for null.</summary>
    private static PrintQueue? OpenQueue(string? printerName)
    {
        // Only a named lookup enumerates the local and connected queues; null goes straight to the
        // default.
        if (printerName is null)
            return LocalPrintServer.GetDefaultPrintQueue();
        using var server = new LocalPrintServer();
        return server.GetPrintQueues([EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections])
            .FirstOrDefault(q => string.Equals(q.FullName, printerName, StringComparison.OrdinalIgnoreCase));
    }

    private static int DpiOf(PrintQueue queue)
    {
        // The user ticket is preferred over the queue's default ticket, and only the horizontal
        // resolution is read. For example, a 300 x 300 ticket gives 300, while a missing ticket, a
        // missing resolution or zero gives 203.
        var resolution = (queue.UserPrintTicket ?? queue.DefaultPrintTicket)?.PageResolution?.X;
        return resolution is > 0 ? resolution.Value : FallbackDpi;
    }

    /// <summary>One page per image, at the image's own size in device pixels, laid out in row bands.</summary>
    private static FixedPage ImagePage(byte[] png, int dpi)
    {
        var bitmap = new BitmapImage();
        bitmap.BeginInit();
        // OnLoad decodes the whole PNG during EndInit, so the MemoryStream is not needed
        // afterwards. Freeze makes the bitmap immutable, so every crop below can share it.
        bitmap.CacheOption = BitmapCacheOption.OnLoad;
        bitmap.StreamSource = new MemoryStream(png);
        bitmap.EndInit();
        bitmap.Freeze();

        // This converts device pixels to WPF units at 96 per inch. For example, a 576-pixel-wide
        // receipt at 203 dpi is 576 × 96 / 203 ≈ 272.4 DIPs, which prints as 576 dots.
        double Dip(int px) => px * 96.0 / dpi;
        var page = new FixedPage { Width = Dip(bitmap.PixelWidth), Height = Dip(bitmap.PixelHeight) };
        // Each band is a full-width crop placed at its own top offset, so the stacked bands
        // rebuild the image without scaling. At 203 dpi, a band starting at row 1024 sits at 1024
        // × 96 / 203 ≈ 484.3 DIPs.
        foreach (var band in RasterPaginator.Bands(bitmap.PixelHeight, BandHeightPx))
        {
            var image = new Image
            {
                Source = new CroppedBitmap(bitmap, new Int32Rect(0, band.Top, bitmap.PixelWidth, band.Height)),
                Width = Dip(bitmap.PixelWidth),
                Height = Dip(band.Height),
                Stretch = Stretch.Fill
            };
            // Nearest-neighbour keeps the dots sharp if rounding in the dpi conversion makes WPF
            // resample a band.
            RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);
            FixedPage.SetTop(image, Dip(band.Top));
            page.Children.Add(image);
        }
        return page;
    }

    private static void Print(PrintQueue queue, FixedDocument document, string jobName)
    {
        // Setting the queue and ticket directly lets PrintDocument send the job without showing
        // the dialog.
        var dialog = new PrintDialog { PrintQueue = queue, PrintTicket = queue.UserPrintTicket ?? queue.DefaultPrintTicket };
        dialog.PrintDocument(document.DocumentPaginator, jobName);
    }

    /// <summary>One job at a time, each on a fresh STA thread.</summary>
    private async Task<T> RunQueuedAsync<T>(Func<T> work)
    {
        await _queue.WaitAsync();
        try
        {
            // RunContinuationsAsynchronously keeps the awaiting code from resuming inline on the
            // job thread when SetResult runs.
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            // The thread is marked as a background thread, so a job that hangs does not keep the
            // process alive at exit.
            var thread = new Thread(() =>
            {
                try { done.SetResult(work()); }
                catch (Exception ex) { done.SetException(ex); }
            }) { IsBackground = true };
            // The apartment state must be set before Start; WPF visuals and PrintDialog require an
            // STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The gate stays held until the thread returns or throws, and its exception resurfaces
            // here.
            return await done.Task;
        }
        finally
        {
            _queue.Release();
        }
    }
}
