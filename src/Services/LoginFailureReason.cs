/*
 * Names four distinct reasons a login attempt fails, one per value.
 */
namespace BRARATIA.App.Services;

public enum LoginFailureReason
{
    NotFound,
    WrongPassword,
    Blocked,
    MultipleUserLinks
}
