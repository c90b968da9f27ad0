using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles a message delivered by <see cref="MessageDispatcher"/>.
/// </summary>
public delegate void MessageHandler(IMessage message);

/// <summary>
/// Delivers messages by name to their listeners, at once or after a delay
/// (see <see cref="EnumMessageDelay"/>).
/// </summary>
public static class MessageDispatcher
{
    private static readonly Dictionary<string, List<MessageHandler>> _listeners = new Dictionary<string, List<MessageHandler>>();

    /// <summary>
    /// Adds a listener for the message name.
    /// </summary>
    public static void AddListener(string type, MessageHandler handler)
    {
        List<MessageHandler> handlers;
        if (!_listeners.TryGetValue(type, out handlers))
        {
            handlers = new List<MessageHandler>();
            _listeners.Add(type, handlers);
        }

        handlers.Add(handler);
    }

    /// <summary>
    /// Adds a listener for the message name; listeners are always added at once.
    /// </summary>
    public static void AddListener(string type, MessageHandler handler, bool immediate)
    {
        AddListener(type, handler);
    }

    /// <summary>
    /// Removes a listener of the message name.
    /// </summary>
    public static void RemoveListener(string type, MessageHandler handler)
    {
        List<MessageHandler> handlers;
        if (_listeners.TryGetValue(type, out handlers))
        {
            handlers.Remove(handler);
        }
    }

    /// <summary>
    /// Removes a listener of the message name; listeners are always removed at once.
    /// </summary>
    public static void RemoveListener(string type, MessageHandler handler, bool immediate)
    {
        RemoveListener(type, handler);
    }

    /// <summary>
    /// Sends a message without sender or data; delay 0 delivers at once.
    /// </summary>
    public static void SendMessage(string type, float delay = 0f)
    {
        SendMessage(null, type, null, delay);
    }

    /// <summary>
    /// Sends a message; delay 0 delivers at once, a negative delay at the next update, any other
    /// after that many seconds.
    /// </summary>
    public static void SendMessage(object sender, string type, object data, float delay = 0f)
    {
        Message message = new Message() { Sender = sender, Type = type, Data = data };
        if (delay == EnumMessageDelay.IMMEDIATE)
        {
            Deliver(message);
        }
        else
        {
            MonoSingleton<Timers.TimersManager>.Instance.SetTimer(sender, Mathf.Max(0f, delay), () => Deliver(message));
        }
    }

    private static void Deliver(IMessage message)
    {
        List<MessageHandler> handlers;
        if (!_listeners.TryGetValue(message.Type, out handlers))
        {
            return;
        }

        // A copy, since listeners may add or remove listeners while the message is delivered.
        MessageHandler[] copy = handlers.ToArray();
        for (int i = 0; i < copy.Length; i++)
        {
            copy[i](message);
        }
    }
}
