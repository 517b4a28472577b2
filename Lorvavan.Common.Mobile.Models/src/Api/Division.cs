/*
 * Describes a division and its punch settings, including the optional employee id tied to it;
 * Equals and GetHashCode cover all seven properties.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Division
    {
        public bool ArePunchActionsEnabled { get; set; }
        public string DivisionName { get; set; }
        public string DivisionNo { get; set; }
        public Guid? EmployeeGlobalId { get; set; }
        public Guid GlobalIdentification { get; set; }
        public bool IsMobilePendingPunchAllowed { get; set; }
        public string SchedulingOption { get; set; }

        public override bool Equals(object obj)
        {
            // EmployeeGlobalId is nullable: two divisions with no employee id match, but one null
            // and one set never do. SchedulingOption is compared as a case-sensitive string.
            return obj is Division division &&
                   ArePunchActionsEnabled == division.ArePunchActionsEnabled &&
                   DivisionName == division.DivisionName &&
                   DivisionNo == division.DivisionNo &&
                   EqualityComparer<Guid?>.Default.Equals(EmployeeGlobalId, division.EmployeeGlobalId) &&
                   GlobalIdentification.Equals(division.GlobalIdentification) &&
                   IsMobilePendingPunchAllowed == division.IsMobilePendingPunchAllowed &&
                   SchedulingOption == division.SchedulingOption;
        }

        /// <summary>
        /// Must list the same fields as Equals; a field compared there but left out here, or the
        /// reverse, could give equal divisions different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -347385620;
            hashCode = hashCode * -1521134295 + ArePunchActionsEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DivisionName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DivisionNo);
            // Nullable GetHashCode returns 0 when no value is present, so a missing employee id
            // still hashes without throwing.
            hashCode = hashCode * -1521134295 + EmployeeGlobalId.GetHashCode();
            hashCode = hashCode * -1521134295 + GlobalIdentification.GetHashCode();
            hashCode = hashCode * -1521134295 + IsMobilePendingPunchAllowed.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SchedulingOption);
            return hashCode;
        }
    }
}
