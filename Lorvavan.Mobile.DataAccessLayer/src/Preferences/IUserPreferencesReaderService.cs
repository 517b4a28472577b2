/*
 * Declares reads of the stored user profile. Only ClientGuid and IsSsoClient have presence checks,
 * and only the password read is asynchronous.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IUserPreferencesReaderService
    {
        Guid GetUserGuid();

        string GetLoginName();

        string GetUsername();

        Task<string> GetPasswordAsync();

        /// <summary>
        /// This PIN is returned as an int, while the token store's PIN is read as a string.
        /// </summary>
        int GetUserPin();

        bool GetIsMobileAdmin();

        string GetFirstName();

        string GetLastName();

        string GetProfileImagePath();

        bool CheckHasClientGuidKey();

        Guid GetClientGuid();

        string GetClientName();

        bool CheckHasIsSsoClientKey();

        bool GetIsSsoClient();

        Guid GetDomainGuid();

        string GetDomainName();

        Guid GetDivisionGuid();

        string GetDivisionName();

        string GetDivisionSchedulingType();

        Guid GetEmployeeGuid();

        Guid GetEmployeePersonalGuid();

        bool GetCanPunchIn();

        bool GetIsMobilePendingPunchAllowed();
    }
}
