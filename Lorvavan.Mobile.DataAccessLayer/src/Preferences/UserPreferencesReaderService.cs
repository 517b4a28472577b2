/*
 * Reads the user's entries from the preferences stores by the same unscoped keys the user deleter
 * removes. Every value except the password comes synchronously from the plain store through typed
 * GetKeyValueOrDefault calls; the password comes asynchronously from the secure store. Only the
 * client Guid and the SSO flag have presence checks, so for every other entry a caller has only
 * the returned value to go on.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public class UserPreferencesReaderService : IUserPreferencesReaderService
    {

        private readonly IPreferencesReader preferencesReader;
        private readonly ISecurePreferencesReader securePreferencesReader;

        public UserPreferencesReaderService(IPreferencesReader pr, ISecurePreferencesReader spr)
        {
            preferencesReader = pr;
            securePreferencesReader = spr;
        }

        /// <summary>
        /// The Guid keys use plural forms such as "UsersGlobalId" and "ClientsGlobalId"; any writer
        /// storing these Guids has to use the same strings.
        /// </summary>
        public Guid GetUserGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("UsersGlobalId");
        }

        public string GetLoginName()
        {
            string loginName = preferencesReader.GetKeyValueOrDefault<string>("LoginName");
            return loginName;
        }

        public string GetUsername()
        {
            string username = preferencesReader.GetKeyValueOrDefault<string>("Username");
            return username;
        }

        /// <summary>
        /// Awaits the secure read with the single-argument key "Password"; the registration
        /// password is addressed under the "RegistrationProgress" scope instead.
        /// </summary>
        public async Task<string> GetPasswordAsync()
        {
            string password = await securePreferencesReader.GetKeyAsync("Password");
            return password;
        }

        /// <summary>
        /// The PIN is read as an int, so it carries no leading zeros: a PIN stored as the number
        /// 123 cannot come back as 0123.
        /// </summary>
        public int GetUserPin()
        {
            int userPin = preferencesReader.GetKeyValueOrDefault<int>("UserPin");
            return userPin;
        }

        public bool GetIsMobileAdmin()
        {
            bool isMobileAdmin = preferencesReader.GetKeyValueOrDefault<bool>("IsMobileAdmin");
            return isMobileAdmin;
        }

        public string GetFirstName()
        {
            string firstName = preferencesReader.GetKeyValueOrDefault<string>("FirstName");
            return firstName;
        }

        public string GetLastName()
        {
            string lastName = preferencesReader.GetKeyValueOrDefault<string>("LastName");
            return lastName;
        }

        public string GetProfileImagePath()
        {
            string profileImagePath = preferencesReader.GetKeyValueOrDefault<string>("ProfileImagePath");
            return profileImagePath;
        }

        /// <summary>
        /// Tests only that the key exists. Unlike the registration checks, it does not also reject
        /// Guid.Empty, so a stored empty Guid still counts as present.
        /// </summary>
        public bool CheckHasClientGuidKey()
        {
            bool hasClientGuidKey = preferencesReader.ContainsKey("ClientsGlobalId");
            return hasClientGuidKey;
        }

        public Guid GetClientGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("ClientsGlobalId");
        }

        public string GetClientName()
        {
            string clientName = preferencesReader.GetKeyValueOrDefault<string>("ClientName");
            return clientName;
        }

        /// <summary>
        /// This presence check exists because GetIsSsoClient returns only a bool, which cannot
        /// signal a missing key.
        /// </summary>
        public bool CheckHasIsSsoClientKey()
        {
            bool hasIsSsoClientKey = preferencesReader.ContainsKey("IsSsoClient");
            return hasIsSsoClientKey;
        }

        public bool GetIsSsoClient()
        {
            bool isSsoClient = preferencesReader.GetKeyValueOrDefault<bool>("IsSsoClient");
            return isSsoClient;
        }

        public Guid GetDomainGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("DomainsGlobalId");
        }

        public string GetDomainName()
        {
            string domainName = preferencesReader.GetKeyValueOrDefault<string>("DomainName");
            return domainName;
        }

        public Guid GetDivisionGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("DivisionsGlobalId");
        }

        public string GetDivisionName()
        {
            string divisionName = preferencesReader.GetKeyValueOrDefault<string>("DivisionName");
            return divisionName;
        }

        /// <summary>
        /// The scheduling type is kept as a plain string; this reader does not parse or validate
        /// it.
        /// </summary>
        public string GetDivisionSchedulingType()
        {
            string divisionSchedulingType = preferencesReader.GetKeyValueOrDefault<string>("DivisionSchedulingType");
            return divisionSchedulingType;
        }

        public Guid GetEmployeeGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("EmployeeGlobalId");
        }

        public Guid GetEmployeePersonalGuid()
        {
            return preferencesReader.GetKeyValueOrDefault<Guid>("EmployeePersonalGlobalId");
        }

        public bool GetCanPunchIn()
        {
            bool canPunchIn = preferencesReader.GetKeyValueOrDefault<bool>("CanPunchIn");
            return canPunchIn;
        }

        public bool GetIsMobilePendingPunchAllowed()
        {
            bool isMobilePendingPunchAllowed = preferencesReader.GetKeyValueOrDefault<bool>("IsMobilePendingPunchAllowed");
            return isMobilePendingPunchAllowed;
        }
    }
}
