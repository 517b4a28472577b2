/*
 * Holds a user's account and employee identity: the user Guid, login and display names, profile
 * image path, numeric PIN, mobile admin flag, division scheduling type and two employee Guids.
 * Equals compares all twelve properties and GetHashCode mixes the same twelve in the same order,
 * so equal users hash alike; strings compare ordinally and case-sensitively, and a null string
 * equals only another null.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class User
    {
        public Guid UsersGlobalId { get; set; }
        public string LoginName { get; set; }
        public string ProfileImagePath { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// An int rather than int?, so a user with no PIN assigned holds 0, which Equals cannot
        /// tell apart from a PIN of 0.
        /// </summary>
        public int UserPin { get; set; }
        public bool IsMobileAdmin { get; set; }
        public string DivisionSchedulingType { get; set; }
        public Guid EmployeePersonalGuid { get; set; }
        public Guid EmployeeGuid { get; set; }

        /// <summary>
        /// Returns false for null or for any object the as-cast cannot turn into a User; Guid
        /// Equals and == give the same result, so mixing both forms here changes nothing.
        /// </summary>
        public override bool Equals(object obj)
        {
            var user = obj as User;
            return user != null &&
                   UsersGlobalId.Equals(user.UsersGlobalId) &&
                   LoginName == user.LoginName &&
                   ProfileImagePath == user.ProfileImagePath &&
                   Username == user.Username &&
                   FirstName == user.FirstName &&
                   MiddleName == user.MiddleName &&
                   LastName == user.LastName &&
                   UserPin == user.UserPin &&
                   IsMobileAdmin == user.IsMobileAdmin &&
                   DivisionSchedulingType == user.DivisionSchedulingType &&
                   EmployeePersonalGuid == user.EmployeePersonalGuid &&
                   EmployeeGuid == user.EmployeeGuid;
        }

        /// <summary>
        /// Starts from a fixed seed, then for each property multiplies by -1521134295 and adds that
        /// property's hash, wrapping on overflow in the default unchecked context; null strings add
        /// 0. Setting any property on a stored key changes the result.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 627765797;
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(UsersGlobalId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LoginName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ProfileImagePath);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Username);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FirstName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(MiddleName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastName);
            hashCode = hashCode * -1521134295 + UserPin.GetHashCode();
            hashCode = hashCode * -1521134295 + IsMobileAdmin.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DivisionSchedulingType);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(EmployeePersonalGuid);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(EmployeeGuid);
            return hashCode;
        }
    }
}
