namespace Lorvavan.Mobile.Models.Api
{
    /// <summary>
    /// Numeric values are explicit and are sent in the login request.
    /// </summary>
    public enum LoginTypes
    {
        /// <summary>
        /// Log in using a numeric pin and a password
        /// </summary>
        PinPassword = 0,

        /// <summary>
        /// Log in using a numeric pin only
        /// </summary>
        PinOnly = 1,

        /// <summary>
        /// Log into the system using a username and password
        /// </summary>
        UsernamePassword = 2,

        /// <summary>
        /// Log into the system using a unique token.
        /// </summary>
        UniqueToken = 3
    }
}
