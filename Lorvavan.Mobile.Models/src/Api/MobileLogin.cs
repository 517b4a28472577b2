using System;

namespace Lorvavan.Mobile.Models.Api
{
    /// <summary>
    /// Model used to supply HTTP requests with login information.
    /// </summary>
    public class MobileLogin
    {
        #region Properties

        /// <summary>
        /// This value should be presented in the http header when making a login request.
        /// </summary>
        public string Token { get; set; }

        #region Json Serialized

        /// <summary>
        /// Requests must supply known global id
        /// </summary>
        public Guid ClientGlobalID { get; set; }

        /// <summary>
        /// Sent along with the client id in the login request.
        /// </summary>
        public string DivisionMaster { get; set; }

        public string Username { get; set; }
        public string UserPin { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Decides which credential fields the login uses; see LoginTypes.
        /// </summary>
        public LoginTypes LoginType { get; set; }

        /// <summary>
        /// Global id of the mobile device registered to the HTTP request
        /// </summary>
        public Guid MobileDeviceGlobalID { get; set; }

        #endregion // Json Serialized

        #endregion // Properties
    }
}
