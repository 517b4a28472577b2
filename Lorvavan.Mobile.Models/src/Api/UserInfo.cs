/*
 * Holds a user's profile and permission flags as received in JSON, plus computed properties that
 * combine those flags. Login access needs all three of: not locked out, active, and allowed to log
 * in. Self service also needs the self-service flag on top of that.
 */
using System;
using System.Collections.Generic;

using Lorvavan.Mobile.Models.Mobile;

namespace Lorvavan.Mobile.Models.Api
{
    public class UserInfo
    {
        #region Properties

        #region Json Serialized

        public bool IsSelfService { get; set; }
        public bool IsKioskUser { get; set; }
        public Guid EmployeePersonalGlobalID { get; set; }
        public Guid EmployeeGlobalID { get; set; }
        public bool IsMobileAdmin { get; set; }
        public Guid? UsersGlobalId { get; set; }
        public Guid? UniqueToken { get; set; }
        public string Username { get; set; }
        public int Pin { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public bool IsLockedOut { get; set; }
        public bool IsActive { get; set; }
        public bool AllowLogin { get; set; }
        public string DivisionSchedulingType { get; set; }
        public bool IsPortalDomainNotAvailable { get; set; }
        public List<string> PurchasedModuleNames { get; set; }
        public List<Guid?> AllowedDatabases { get; set; }
        public List<DomainAndClientInfo> AccessibleDomainAndClients { get; set; }

        #endregion // Json Serialized

        public bool IsAllowedIn => !IsLockedOut && IsActive && AllowLogin;

        public bool IsAllowedSelfService => IsAllowedIn && IsSelfService;

        /// <summary>
        /// Keeps the text before the first '@', so "user@corp" gives "user". A name without '@'
        /// comes back whole, and a null Username throws.
        /// </summary>
        public string DisplayedUserName => Username.Split('@')[0];

        /// <summary>
        /// A null first or last name becomes empty in the concatenation, leaving a stray space.
        /// </summary>
        public string FullName => FirstName + " " + LastName;

        public string EmployeeProfilePicture
        {
            get
            {
                // When the portal domain is unavailable there is no picture path. Otherwise this
                // is a relative URL carrying UsersGlobalId, whose value is blank when that id is
                // null.
                if (IsPortalDomainNotAvailable)
                {
                    return string.Empty;
                }

                return $"/Mobile/GetUserPicture?globalId={UsersGlobalId}";
            }
        }

        #endregion // Properties
    }
}
