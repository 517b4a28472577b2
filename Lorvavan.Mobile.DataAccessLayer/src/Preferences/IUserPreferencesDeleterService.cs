/*
 * Declares one delete for each of twenty-one stored user-profile values. They cover identity and
 * login fields, password and PIN, the admin and SSO flags, names and profile image path, client,
 * domain and division details, the two employee Guids, and the two punch permissions.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IUserPreferencesDeleterService
    {
        void DeleteUserGuid();

        void DeleteLoginName();

        void DeleteUsername();

        void DeletePassword();

        void DeleteUserPin();

        void DeleteIsMobileAdmin();

        void DeleteFirstName();

        void DeleteLastName();

        void DeleteProfileImagePath();

        void DeleteClientName();

        void DeleteClientGuid();

        void DeleteIsSsoClient();

        void DeleteDomainName();

        void DeleteDomainGuid();

        void DeleteDivisionName();

        void DeleteDivisionGuid();

        void DeleteDivisionSchedulingType();

        void DeleteEmployeeGuid();

        void DeleteEmployeePersonalGuid();

        void DeleteCanPunchIn();

        void DeleteIsMobilePendingPunchAllowed();
    }
}
