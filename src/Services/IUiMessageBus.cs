/*
 * Publishes kind-tagged payloads, which subscribers receive through the Message event.
 */
using System;

namespace BRARATIA.App.Services;

public interface IUiMessageBus
{
    event Action<UiMessage> Message;

    void Publish(string kind, object payload);
}
