namespace BRARATIA.App.Services;

/// <summary>
/// Outcome of the operator login. A successful match carries the <see cref="Data.Entities.Staff"/> the till is now
/// signed in as plus the <see cref="Data.Entities.Store"/> resolved for that operator; a failure carries the reason.
/// </summary>
public abstract record OperatorLoginResult
{
    /// <summary>PIN verified — the operator is now signed in.</summary>
    public sealed record Success(Data.Entities.Staff Staff, Data.Entities.Store Store) : OperatorLoginResult;

    /// <summary>
    /// Login did not succeed; <c>Reason</c> names why.
    /// </summary>
    public sealed record Failure(LoginFailureReason Reason) : OperatorLoginResult;
}

/// <summary>
/// One printer reported by the operating system's print services. <paramref name="Name"/> is the printer's OS name;
/// <paramref name="IsDefault"/> is the OS default queue's flag.
/// </summary>
public sealed record InstalledPrinter(string Name, bool IsDefault);
