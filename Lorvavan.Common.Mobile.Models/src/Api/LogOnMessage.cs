/*
 * Log-on outcome codes returned with a log-on attempt, plus a check that decides which codes count
 * as a successful sign-in.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    /// <summary>
    /// Each member has an explicit number, so reordering or inserting members leaves existing codes
    /// unchanged; default(LogOnMessage) is OK because OK is 0.
    /// </summary>
    public enum LogOnMessage
    {
        OK = 0,
        UserNotFound = 8001,
        InvalidPassword = 8002,
        AccountLocked = 8003,
        AccountDisabled = 8005,
        InactiveAccount = 8006,
        PwdNotsecure = 8007,
        NeedPassword = 8009,
        NotEvious = 8012,
        HistoricalUsedPwd = 8013,
        PwdUseRestrict = 8015,
        LdapConnectionError = 8101,
        LdapServerTimeout = 8102,
        PasswordExpired = 8103,
        ExpiredPwdWarning = 8104,
        PasswordRemovedByADChange = 8204,
        UserIdMismatch = 8300,
        ClientIdMismatch = 8301,
        ModuleNotAssigned = 8302,
        RolesNotAssigned = 8303,
        SecurityAnswerFailed = 8304,
        SsoInvalidToken = 8305,
        SsoTimestampMissing = 8306,
        SsoIpAddressMismatch = 8307,
        SsoNoLogIdFound = 8308,
        SsoTokenTimeout = 8309,
        SdkError = 20295,
        KeyNotFound = 0x5068,
        DomainCantModify = 20596,
        InvalidDecrypt = 23528,
        UserNotAssigned = 33617,
        UserNameDeleted = 33618,
        UserNameInactive = 33619,
        UserNameLocked = 33620,
        UsernameNotExists = 33625,
        SecurityValidationFailed = 35003,
        RequestNotValid = 35004,
        IncorrectValues = 35005,
        ErrorDataSecurity = 35006,
        ClientLogIdNotExists = 35007,
        EmployeeNotAssigned = 35008,
        LoginAttemptsExceeded = 35052
    }

    public static class LogOnMessageExtensions
    {
        /// <summary>
        /// Success covers OK and the expired-password warning; every other code, including any
        /// integer cast to the enum without a named member, returns false. A result whose Message
        /// was never set holds OK and so counts as successful.
        /// </summary>
        public static bool IsSuccessful(this LogOnMessage message) => 
            message == LogOnMessage.OK || message == LogOnMessage.ExpiredPwdWarning;
    }
}
