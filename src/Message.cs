/// <summary>
/// Plain <see cref="IMessage"/>.
/// </summary>
public class Message : IMessage
{
    /// <inheritdoc />
    public object Data { get; set; }

    /// <inheritdoc />
    public object Sender { get; set; }

    /// <inheritdoc />
    public string Type { get; set; }
}
