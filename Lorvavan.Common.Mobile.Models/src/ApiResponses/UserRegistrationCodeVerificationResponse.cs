/*
 * Reports the result of checking a registration code: a status plus, on success, the self-service
 * registration Guid. BuildSuccess pairs Success with a non-empty Guid and BuildFailure pairs any
 * other status with null; both properties also have public setters, so objects built without these
 * factories need not keep that pairing.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public class UserRegistrationCodeVerificationResponse
    {
        public Guid? SelfServiceRegistrationGuid { get; set; }
        public UserRegistrationCodeVerificationStatus Status { get; set; }

        /// <summary>
        /// Looks only at Status; the Guid is not checked.
        /// </summary>
        public bool CheckIsStatusSuccess() => Status == UserRegistrationCodeVerificationStatus.Success;

        public static UserRegistrationCodeVerificationResponse BuildSuccess(Guid ssrGuid)
        {
            // Rejects Guid.Empty, the value an unset Guid holds, so Success is never paired with
            // an unset identifier.
            if (ssrGuid == Guid.Empty) throw new ArgumentException("SelfServiceRegistrationGuid is required");

            var response = new UserRegistrationCodeVerificationResponse
            {
                SelfServiceRegistrationGuid = ssrGuid,
                Status = UserRegistrationCodeVerificationStatus.Success
            };
            return response;
        }

        public static UserRegistrationCodeVerificationResponse BuildFailure(UserRegistrationCodeVerificationStatus status)
        {
            // Refuses Success so a failure result cannot claim success with a null Guid;
            // ServerError, ExpiredCode and InvalidCode pass.
            if (status == UserRegistrationCodeVerificationStatus.Success)
                throw new ArgumentException($"Status should not be {status}");

            var response = new UserRegistrationCodeVerificationResponse
            {
                SelfServiceRegistrationGuid = null,
                Status = status
            };
            return response;
        }

        public override bool Equals(object obj)
        {
            var response = obj as UserRegistrationCodeVerificationResponse;
            return response != null &&
                   EqualityComparer<Guid?>.Default.Equals(SelfServiceRegistrationGuid, response.SelfServiceRegistrationGuid) &&
                   Status == response.Status;
        }

        public override int GetHashCode()
        {
            var hashCode = 353378613;
            // Calls GetHashCode on the Guid? directly; a null value contributes 0, matching Equals
            // where two nulls are equal.
            hashCode = hashCode * -1521134295 + SelfServiceRegistrationGuid.GetHashCode();
            hashCode = hashCode * -1521134295 + Status.GetHashCode();
            return hashCode;
        }
    }
}
