using System.Text.Json;
using System.Windows;
using System.Windows.Media;
using BRARATIA.App.Configuration;
using BRARATIA.App.Services;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;

namespace BRARATIA.App;

/// <summary>
/// The shell: one WebView2 showing the web UI from the <c>ui/</c> folder beside the program, with
/// the singleton <see cref="BraratiaBridge"/> as the page's host object <c>braratia</c>
/// (<c>chrome.webview.hostObjects.braratia</c>). UI bus messages are posted to the page as
/// <c>{ kind, payload }</c> web messages.
/// </summary>
public partial class MainWindow : Window
{
    public const string HostObjectName = "braratia";
    public const string UiHostName = "braratia.example";
    public const string UiFolderName = "ui";

    /// <summary>WebView2's profile folder: beside the program is not writable on an installed till.</summary>
    public static string WebViewDataFolder => Path.Combine(AppDataLayout.SharedRoot, "WebView2");

    private static readonly JsonSerializerOptions MessageJson = new(JsonSerializerDefaults.Web);

    private readonly BraratiaBridge _bridge;
    private readonly IUiMessageBus _bus;

    public MainWindow(BraratiaBridge bridge, IUiMessageBus bus, IUiPreferencesStore preferences)
    {
        _bridge = bridge;
        _bus = bus;
        InitializeComponent();

        // The theme is settled before the first frame, so the window never flashes the other one.
        var windowsLight = StartupTheme.WindowsUsesLightTheme(
            Registry.GetValue(@"HKEY_CURRENT_USER\" + StartupTheme.PersonalizeKeyPath, StartupTheme.AppsUseLightThemeValue, null));
        var light = StartupTheme.Resolve(preferences.Load().ThemeMode, windowsLight) == StartupThemeMode.Light;
        var background = light ? Colors.White : Color.FromRgb(0x1E, 0x1E, 0x1E);
        Background = new SolidColorBrush(background);
        WebView.DefaultBackgroundColor = System.Drawing.Color.FromArgb(background.R, background.G, background.B);
        WebView.CreationProperties = new Microsoft.Web.WebView2.Wpf.CoreWebView2CreationProperties { UserDataFolder = WebViewDataFolder };

        Loaded += async (_, _) => await InitializeWebViewAsync();
        Closed += (_, _) => _bus.Message -= OnBusMessage;
    }

    private async Task InitializeWebViewAsync()
    {
        await WebView.EnsureCoreWebView2Async();
        var core = WebView.CoreWebView2;
        core.SetVirtualHostNameToFolderMapping(UiHostName,
            Path.Combine(AppContext.BaseDirectory, UiFolderName), CoreWebView2HostResourceAccessKind.Allow);
        core.AddHostObjectToScript(HostObjectName, _bridge);
        _bus.Message += OnBusMessage;
        core.Navigate($"https://{UiHostName}/index.html");
    }

    /// <summary>Publishers run on any thread; the page is reached on the window's own.</summary>
    private void OnBusMessage(UiMessage message)
    {
        var json = JsonSerializer.Serialize(new { kind = message.Kind, payload = message.Payload }, MessageJson);
        Dispatcher.BeginInvoke(() => WebView.CoreWebView2?.PostWebMessageAsJson(json));
    }
}
