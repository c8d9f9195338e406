/*
 * Reasons for resetting a password; values run from 1 to 4, so a default 0 names no member.
 */
namespace Melrinex.Security.Type
{
    public enum EResetPasswordReason
    {
        MaxFailedLoginAttempts = 1,
        NewUser = 2,
        UserInactivity = 3,
        ResetPasswordRequest = 4
    }
}
