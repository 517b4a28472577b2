/*
 * Describes the user returned by a login, with flags for punching in, mobile admin rights and
 * pending punches. Unlike User, its Guids and UserPin are nullable, so a missing value arrives as
 * null rather than a default value.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.ApiResponses
{
    public class AuthenticatedUser
    {
        public bool CanPunchIn { get; set; }
        public string DivisionSchedulingType { get; set; }
        public Guid? EmployeeGuid { get; set; }
        public Guid? EmployeePersonalGuid { get; set; }
        public string FirstName { get; set; }
        public bool IsMobileAdmin { get; set; }
        public bool IsMobilePendingPunchAllowed { get; set; }
        public string LastName { get; set; }
        public string LoginName { get; set; }
        public string ProfilePicturePath { get; set; }
        public string Username { get; set; }
        public int? UserPin { get; set; }
        public Guid? UserGuid { get; set; }
    }
}
