namespace BRARATIA.App.Services;

/// <summary>
/// Raised when the till has no POS device assigned and therefore cannot issue a document number.
/// </summary>
public sealed class DeviceNotBoundException : InvalidOperationException
{
    /// <summary>The operator-facing explanation carried as the exception message.</summary>
    public const string OperatorMessage = "This till is not bound to a POS device, so it cannot issue a document number. Bind the till to its device in Settings (or ask an administrator to assign one) and try again.";

    /// <summary>
    /// Every instance carries OperatorMessage as its message, so a catch site can show the message
    /// to the operator without a per-call-site string.
    /// </summary>
    public DeviceNotBoundException()
        : base(OperatorMessage)
    {
    }
}
