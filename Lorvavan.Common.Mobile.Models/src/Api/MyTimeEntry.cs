/*
 * Records one worked time entry: punch-in and punch-out times, an optional meal window, the
 * position and the worksite address. FullAddress formats the address parts through AddressBuilder
 * on each read, and Equals and GetHashCode cover all twelve stored properties but not the computed
 * address.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.TextBuilders;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class MyTimeEntry
    {
        public Guid GlobalIdentification { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// All four times are nullable, unlike MySchedule's required start and end; an unset time
        /// is null, not DateTime.MinValue.
        /// </summary>
        public DateTime? PunchInTime { get; set; }
        public DateTime? PunchOutTime { get; set; }
        public DateTime? MealStartTime { get; set; }
        public DateTime? MealEndTime { get; set; }
        public string Worksite { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }

        /// <summary>
        /// Uses the same layout as MySchedule.FullAddress: each non-empty street line on its own
        /// line, then "City, State Zip" only when all three parts are present, with the result
        /// trimmed. With every part empty the result is an empty string, never null.
        /// </summary>
        public string FullAddress
        {
            get
            {
                return AddressBuilder.BuildAddress(this.AddressLine1, AddressLine2, this.City, this.State, this.ZipCode);
            }
        }

        public override bool Equals(object obj)
        {
            // Nullable times compare through the default comparer: both null match, one null and
            // one set differ, and set values compare by ticks regardless of DateTimeKind. Strings
            // compare case-sensitively.
            return obj is MyTimeEntry entry &&
                   GlobalIdentification.Equals(entry.GlobalIdentification) &&
                   Position == entry.Position &&
                   EqualityComparer<DateTime?>.Default.Equals(PunchInTime, entry.PunchInTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(PunchOutTime, entry.PunchOutTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(MealStartTime, entry.MealStartTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(MealEndTime, entry.MealEndTime) &&
                   Worksite == entry.Worksite &&
                   AddressLine1 == entry.AddressLine1 &&
                   AddressLine2 == entry.AddressLine2 &&
                   City == entry.City &&
                   State == entry.State &&
                   ZipCode == entry.ZipCode;
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal entries always hash alike; a null string or an
        /// unset time adds 0 before the next multiply.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1283892973;
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Position);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(PunchInTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(PunchOutTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MealStartTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MealEndTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Worksite);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine2);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(City);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(State);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ZipCode);
            return hashCode;
        }
    }
}
