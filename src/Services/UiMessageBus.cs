using Microsoft.Extensions.Logging;

namespace BRARATIA.App.Services;

/// <summary>
/// One cross-component announcement, typed by <see cref="Kind"/>.
/// </summary>
public sealed record UiMessage(string Kind, object? Payload);

/// <summary>In-process publish/subscribe channel between app components.</summary>
public interface IUiMessageBus
{
    /// <summary>
    /// Raised synchronously on the publisher's thread. WPF handlers that touch controls must
    /// marshal to the dispatcher themselves.
    /// </summary>
    event Action<UiMessage>? Message;

    void Publish(string kind, object? payload);
}

public sealed class UiMessageBus : IUiMessageBus
{
    /// <summary>Kind for <c>SyncResult</c> announcements (a completed sync pass per entity).</summary>
    public const string SyncCompletedKind = "syncCompleted";

    private readonly ILogger<UiMessageBus> _logger;

    /// <summary>
    /// Subscribers are invoked on the publisher's thread, synchronously.
    /// </summary>
    public event Action<UiMessage>? Message;

    public UiMessageBus(ILogger<UiMessageBus> logger)
    {
        _logger = logger;
    }

    public void Publish(string kind, object? payload)
    {
        try
        {
            // Multicast invoke stops at the first subscriber that throws, so later subscribers
            // miss that message. The error is only logged.
            Message?.Invoke(new UiMessage(kind, payload));
        }
        catch (Exception ex)
        {
            // A broken subscriber must not abort the publisher's sync pass.
            _logger.LogError(ex, "UI message subscriber threw for kind {Kind}", kind);
        }
    }
}
