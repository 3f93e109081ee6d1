/*
 * Four access refusals: unauthorized, forbidden, permission and licence.
 */
namespace BRARATIA.App.Services;

public enum BcAccessDenialKind
{
    Unauthorized,
    Forbidden,
    Permission,
    Licence
}
