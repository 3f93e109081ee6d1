// Stand-in for the sign-in service the till uses (Microsoft Entra, through MSAL's interactive
// public-client sign-in), which cannot be had here. Tests register it in place of BcAuthService
// (which stays unchanged). A plain stand-in that lets the till's own code run: one user is signed
// in, and the bearer token it hands out is the one the ERP stand-in was started with.
using BRARATIA.App.Services;

namespace BRARATIA.Stubs.SignIn;

public sealed class SignInStandIn : IBcAuthService
{
    private readonly string _token;
    private readonly BcSignedInUser _user;

    /// <param name="token">The bearer token the ERP accepts.</param>
    /// <param name="user">Who is signed in; signed in from the start, as after a cached sign-in.</param>
    public SignInStandIn(string token, BcSignedInUser user)
    {
        _token = token;
        _user = user;
        CurrentUser = user;
    }

    public bool IsConfigured => true;
    public BcSignedInUser? CurrentUser { get; private set; }
    public bool SignInExpired => false;

    public Task<BcAuthResult> TrySilentSignInAsync() => Task.FromResult(CurrentUser is null
        ? new BcAuthResult { Success = false, ErrorMessage = "No cached sign-in." }
        : new BcAuthResult { Success = true, User = CurrentUser });

    public Task<BcAuthResult> InteractiveSignInAsync()
    {
        CurrentUser = _user;
        return Task.FromResult(new BcAuthResult { Success = true, User = _user });
    }

    public Task<string?> GetAccessTokenAsync() => Task.FromResult(CurrentUser is null ? null : _token);

    public Task<string?> RefreshAccessTokenAsync() => GetAccessTokenAsync();

    public Task SignOutAsync()
    {
        CurrentUser = null;
        return Task.CompletedTask;
    }

    public Task ResetAsync() => SignOutAsync();

    public Task DetachAsync() => Task.CompletedTask;
}
