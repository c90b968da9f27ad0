/// <summary>
/// A message sent through <see cref="MessageDispatcher"/>.
/// </summary>
public interface IMessage
{
    /// <summary>
    /// The message's payload.
    /// </summary>
    object Data { get; set; }

    /// <summary>
    /// Who sent the message (may be null).
    /// </summary>
    object Sender { get; set; }

    /// <summary>
    /// The message name listeners subscribe to.
    /// </summary>
    string Type { get; set; }
}
