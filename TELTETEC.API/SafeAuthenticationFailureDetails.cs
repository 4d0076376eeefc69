/*
 * Enumerates authentication failure details: bad or non-unique usernames, locked users, blocked
 * hosts, and two-factor code states.
 */
namespace TELTETEC.API
{
    public enum SafeAuthenticationFailureDetails
    {
        None,
        UsernameOrPasswordInvalid,
        UsernameIsNotUnique,
        UserIsLocked,
        UserHostAddressIsBlocked,
        TwoFactorCodeSentEmail,
        TwoFactorCodeSentSMS,
        TwoFactorCodeSentOther,
        TwoFactorCodeWrong,
        TwoFactorCodeUnableToSend,
        Other
    }
}
