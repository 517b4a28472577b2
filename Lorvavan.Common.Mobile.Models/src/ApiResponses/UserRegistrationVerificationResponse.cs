/*
 * Reports the result of verifying a user for registration, built through four static factories
 * that each set one UserRegistrationVerificationStatus. Only CreateSuccess supplies clients and
 * the existing-portal-user flag; the other three leave Clients null and IsExistingPortalUser
 * false. NotSet, value 0, is used by no factory, so it is what an instance made with new and never
 * assigned reports.
 */
using Lorvavan.Common.Mobile.Models.Api;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public class UserRegistrationVerificationResponse
    {
        public UserRegistrationVerificationStatus UserRegistrationVerificationStatus { get; set; }
        public List<Client> Clients { get; set; }
        public bool IsExistingPortalUser { get; set; }

        #region Static Factory Methods

        public static UserRegistrationVerificationResponse CreateSuccess(bool isExistingPortalUser, List<Client> clients)
        {
            // A success must list at least one client: null throws ArgumentNullException, an empty
            // list ArgumentException.
            if (clients == null) throw new ArgumentNullException(nameof(clients));
            if (!clients.Any()) throw new ArgumentException($"Expected {nameof(clients)} to not be empty");

            // The caller's list is stored as the same reference, not copied, so later changes to
            // it show through Clients.
            var response = new UserRegistrationVerificationResponse
            {
                UserRegistrationVerificationStatus = UserRegistrationVerificationStatus.Success,
                IsExistingPortalUser = isExistingPortalUser,
                Clients = clients
            };
            return response;
        }

        public static UserRegistrationVerificationResponse CreateUserAlreadyRegistered()
        {
            var response = new UserRegistrationVerificationResponse
            {
                UserRegistrationVerificationStatus = UserRegistrationVerificationStatus.UserAlreadyRegistered,
                Clients = null
            };
            return response;
        }

        public static UserRegistrationVerificationResponse CreateUserNotFound()
        {
            var response = new UserRegistrationVerificationResponse
            {
                UserRegistrationVerificationStatus = UserRegistrationVerificationStatus.UserNotFound,
                Clients = null
            };
            return response;
        }

        public static UserRegistrationVerificationResponse CreateUnknownError()
        {
            var response = new UserRegistrationVerificationResponse
            {
                UserRegistrationVerificationStatus = UserRegistrationVerificationStatus.UnknownError,
                Clients = null
            };
            return response;
        }

        #endregion
    }
}
