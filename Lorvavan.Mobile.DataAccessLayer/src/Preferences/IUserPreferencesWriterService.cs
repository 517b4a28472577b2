/*
 * Declares one setter for each of the same twenty-one user-profile values that the deleter
 * removes. The password setter is the only asynchronous write.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IUserPreferencesWriterService
    {
        void SetUserGuid(
            Guid userGuid);

        void SetLoginName(
            string loginName);

        void SetUsername(
            string username);

        Task SetPasswordAsync(
            string password);

        /// <summary>
        /// The PIN is written as an int, matching the type GetUserPin returns.
        /// </summary>
        void SetUserPin(
            int userPin);

        void SetIsMobileAdmin(
            bool isMobileAdmin);

        void SetFirstName(
            string firstName);

        void SetLastName(
            string lastName);

        void SetProfileImagePath(
            string profileImagePath);

        void SetClientGuid(
            Guid clientGuid);

        void SetClientName(
            string clientName);

        void SetIsSsoClient(
            bool isSsoClient);

        void SetDomainGuid(
            Guid domainGuid);

        void SetDomainName(
            string domainName);

        void SetDivisionGuid(
            Guid divisionGuid);

        void SetDivisionName(
            string divisionName);

        /// <summary>
        /// The division scheduling type is a free string rather than a typed value. Any text
        /// written here is stored as given.
        /// </summary>
        void SetDivisionSchedulingType(
            string divisionSchedulingType);

        void SetEmployeeGuid(
            Guid employeeGuid);

        void SetEmployeePersonalGuid(
            Guid employeePersonalGuid);

        /// <summary>
        /// CanPunchIn and IsMobilePendingPunchAllowed are independent flags, each with its own read
        /// and delete.
        /// </summary>
        void SetCanPunchIn(
            bool canPunchIn);

        void SetIsMobilePendingPunchAllowed(
            bool isMobilePendingPunchAllowed);
    }
}
