/*
 * Seven sign-in failure reasons, numbered from NoCachedAccount at zero to Other at six.
 */
namespace BRARATIA.App.Services;

public enum BcAuthFailureReason
{
    NoCachedAccount,
    UserCancelled,
    NetworkError,
    TenantMismatch,
    NotConfigured,
    SignInExpired,
    Other
}
