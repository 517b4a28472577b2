/*
 * Holds one time entry as a bindable MvvmLight ObservableObject with twelve stored fields. Each is
 * written through Set, which raises PropertyChanged for that property only when its value changes.
 * FullAddress has no backing field and is assembled by AddressBuilder from the five address
 * properties when it is read. Equals and GetHashCode walk the same twelve properties in the same
 * order, so they agree with each other. Neither of them, nor any setter, validates the times or
 * address parts.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Lorvavan.Common.Mobile.Models.TextBuilders;

namespace Lorvavan.Mobile.Models.Ui
{
    /// <summary>
    /// A bindable time entry. Unlike the schedule, its address setters do not raise a FullAddress
    /// notification, so a bound FullAddress will not refresh when the address changes.
    /// </summary>
    public class ObservableMyTimeEntry : ObservableObject
    {
        /// <summary>
        /// Only these twelve fields exist. Unlike the schedule, this class has no breaks, flags,
        /// confirmation state or punch allow windows, and no non-nullable times.
        /// </summary>
        private string addressLine1;
        private string addressLine2;
        private string city;
        private Guid globalIdentification;
        private DateTime? mealEndTime;
        private DateTime? mealStartTime;
        private string position;
        private DateTime? punchInTime;
        private DateTime? punchOutTime;
        private string state;
        private string worksite;
        private string zipCode;

        public string AddressLine1
        {
            get
            {
                return addressLine1;
            }
            set
            {
                // The bool returned by Set is ignored here, so only AddressLine1 is raised.
                Set(nameof(AddressLine1), ref addressLine1, value);
            }
        }

        public string AddressLine2
        {
            get
            {
                return addressLine2;
            }
            set
            {
                Set(nameof(AddressLine2), ref addressLine2, value);
            }
        }

        public string City
        {
            get
            {
                return city;
            }
            set
            {
                Set(nameof(City), ref city, value);
            }
        }

        /// <summary>
        /// Computed on every read from the current address fields.
        /// </summary>
        public string FullAddress
        {
            get
            {
                // Nothing is cached, so reading FullAddress right after setting City returns the
                // new address even though no FullAddress notification was raised.
                return AddressBuilder.BuildAddress(AddressLine1, AddressLine2, City, State, ZipCode);
            }
        }

        public Guid GlobalIdentification
        {
            get
            {
                return globalIdentification;
            }
            set
            {
                // GlobalIdentification takes part in Equals and GetHashCode like every other
                // field, so two entries with the same Guid but different punch times are unequal.
                Set(nameof(GlobalIdentification), ref globalIdentification, value);
            }
        }

        public DateTime? MealEndTime
        {
            get
            {
                return mealEndTime;
            }
            set
            {
                Set(nameof(MealEndTime), ref mealEndTime, value);
            }
        }

        public DateTime? MealStartTime
        {
            get
            {
                return mealStartTime;
            }
            set
            {
                Set(nameof(MealStartTime), ref mealStartTime, value);
            }
        }

        public string Position
        {
            get
            {
                return position;
            }
            set
            {
                Set(nameof(Position), ref position, value);
            }
        }

        public DateTime? PunchInTime
        {
            get
            {
                return punchInTime;
            }
            set
            {
                // PunchInTime is not checked against PunchOutTime, and either can be null on its
                // own. MealStartTime and MealEndTime follow the same rule.
                Set(nameof(PunchInTime), ref punchInTime, value);
            }
        }

        public DateTime? PunchOutTime
        {
            get
            {
                return punchOutTime;
            }
            set
            {
                Set(nameof(PunchOutTime), ref punchOutTime, value);
            }
        }

        public string State
        {
            get
            {
                return state;
            }
            set
            {
                Set(nameof(State), ref state, value);
            }
        }

        public string Worksite
        {
            get
            {
                return worksite;
            }
            set
            {
                Set(nameof(Worksite), ref worksite, value);
            }
        }

        public string ZipCode
        {
            get
            {
                return zipCode;
            }
            set
            {
                Set(nameof(ZipCode), ref zipCode, value);
            }
        }

        /// <summary>
        /// Value equality over all stored fields, read through the properties. Two entries are
        /// equal only if they share a GlobalIdentification.
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument or a different type fails the as cast and makes Equals false.
            var other = obj as ObservableMyTimeEntry;
            // Short-circuits on the first mismatch. A PunchOutTime that is null on one side and
            // set on the other makes the entries unequal, while two nulls compare equal. String
            // parts compare ordinally, so a ZipCode with a trailing space counts as different.
            return other != null &&
                   AddressLine1 == other.AddressLine1 &&
                   AddressLine2 == other.AddressLine2 &&
                   City == other.City &&
                   GlobalIdentification.Equals(other.GlobalIdentification) &&
                   EqualityComparer<DateTime?>.Default.Equals(MealEndTime, other.MealEndTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(MealStartTime, other.MealStartTime) &&
                   Position == other.Position &&
                   EqualityComparer<DateTime?>.Default.Equals(PunchInTime, other.PunchInTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(PunchOutTime, other.PunchOutTime) &&
                   State == other.State &&
                   Worksite == other.Worksite &&
                   ZipCode == other.ZipCode;
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal entries hash the same. Mutating an entry
        /// changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            // Fields are folded in the same order that Equals lists them. With unchecked
            // arithmetic, a step can wrap around the int range without throwing.
            var hashCode = -1985116373;
            // A null AddressLine1 contributes 0, so at this step only the multiplication by the
            // constant changes the running value.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine2);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(City);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MealEndTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MealStartTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Position);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(PunchInTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(PunchOutTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(State);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Worksite);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ZipCode);
            // Every field is hashed, so an entry stored in a HashSet or used as a dictionary key
            // must not be modified while it is there, or lookups miss it.
            return hashCode;
        }
    }
}
