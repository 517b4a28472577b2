/*
 * Holds one shift schedule as a bindable MvvmLight ObservableObject. Each setter goes through Set,
 * which stores the value and raises PropertyChanged only when the new value differs from the old
 * one. The five address setters also raise a notification for the computed FullAddress, which
 * AddressBuilder builds on demand from those same fields. Equals and GetHashCode compare the
 * backing fields, so value equality reflects whatever the setters last stored, including the
 * Breaks reference and the nullable meal and punch times. No setter validates or cross-checks
 * another property, so any mix of times and flags can be stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Common.Mobile.Models.TextBuilders;

namespace Lorvavan.Mobile.Models.Ui
{
    /// <summary>
    /// A bindable shift schedule. FullAddress is computed from the five address fields, so each of
    /// their setters also raises a change notification for it.
    /// </summary>
    public class ObservableMySchedule : ObservableObject
    {
        /// <summary>
        /// Backing fields for the properties below. Equals and GetHashCode read these directly, and
        /// a write that skips the property setter raises no PropertyChanged.
        /// </summary>
        private string addressLine1;
        private string addressLine2;
        /// <summary>
        /// Starts null. Equals treats two null collections as equal, but a null collection and an
        /// empty one are unequal.
        /// </summary>
        private ObservableCollection<ObservableBreak> breaks;
        private bool canCreateShiftRemovalRequest;
        private string city;
        private ScheduleConfirmationState confirmationState;
        /// <summary>
        /// Non-nullable, so an unset start or end time holds default(DateTime) rather than null,
        /// and Equals compares it like any other value.
        /// </summary>
        private DateTime endTime;
        private Guid globalIdentification;
        private bool hasPendingShiftRemovalRequest;
        private bool isBreakEnabled;
        private bool isMealEnabled;
        private bool isPermanent;
        /// <summary>
        /// The nullable times use null for no value. EqualityComparer treats two nulls as equal and
        /// a null against any DateTime as unequal, and GetHashCode hashes a null as 0.
        /// </summary>
        private DateTime? mealEndTime;
        private DateTime? mealStartTime;
        private string position;
        /// <summary>
        /// The punch fields are independent nullable values, so setting a punch time does not clear
        /// or move either allow-time boundary.
        /// </summary>
        private DateTime? punchInAllowTimeEnd;
        private DateTime? punchInAllowTimeFront;
        private DateTime? punchInTime;
        private DateTime? punchOutAllowTimeEnd;
        private DateTime? punchOutAllowTimeFront;
        private DateTime? punchOutTime;
        private string state;
        private DateTime startTime;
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
                // Raises a FullAddress notification only when the value actually changed, so bound
                // views don't redraw when nothing moved.
                var changed = Set(nameof(AddressLine1), ref addressLine1, value);
                if (changed) RaisePropertyChanged(nameof(FullAddress));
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
                var changed = Set(nameof(AddressLine2), ref addressLine2, value);
                // Set has already stored the new value before FullAddress is raised, so a listener
                // that rereads FullAddress in its handler gets the updated address.
                if (changed) RaisePropertyChanged(nameof(FullAddress));
            }
        }

        /// <summary>
        /// May be null, for example in sample data when meals are off. Replacing the collection
        /// raises a notification, but changes to items inside it do not.
        /// </summary>
        public ObservableCollection<ObservableBreak> Breaks
        {
            get
            {
                return breaks;
            }
            set
            {
                // Set compares collections by reference, so assigning the same instance again
                // raises nothing.
                Set(nameof(Breaks), ref breaks, value);
            }
        }

        public bool CanCreateShiftRemovalRequest
        {
            get
            {
                return canCreateShiftRemovalRequest;
            }
            set
            {
                Set(nameof(CanCreateShiftRemovalRequest), ref canCreateShiftRemovalRequest, value);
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
                var changed = Set(nameof(City), ref city, value);
                // Example: setting City to the value it already holds makes Set return false, so
                // neither City nor FullAddress is raised. Changing it raises City first, then
                // FullAddress.
                if(changed) RaisePropertyChanged(nameof(FullAddress));
            }
        }

        public ScheduleConfirmationState ConfirmationState
        {
            get
            {
                return confirmationState;
            }
            set
            {
                Set(nameof(ConfirmationState), ref confirmationState, value);
            }
        }

        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                // EndTime is not checked against StartTime, so an end earlier than the start is
                // stored as given.
                Set(nameof(EndTime), ref endTime, value);
            }
        }

        /// <summary>
        /// Not stored, and it has no setter. It stays current in the UI only because the address
        /// setters raise its name.
        /// </summary>
        public string FullAddress
        {
            get
            {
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
                // GlobalIdentification is one of the fields Equals and GetHashCode use, so two
                // schedules with the same Guid but any other differing field are unequal.
                Set(nameof(GlobalIdentification), ref globalIdentification, value);
            }
        }

        public bool HasPendingShiftRemovalRequest
        {
            get
            {
                return hasPendingShiftRemovalRequest;
            }
            set
            {
                Set(nameof(HasPendingShiftRemovalRequest), ref hasPendingShiftRemovalRequest, value);
            }
        }

        public bool IsBreakEnabled
        {
            get
            {
                return isBreakEnabled;
            }
            set
            {
                // Only the flag changes. Turning it off leaves Breaks and its items in place.
                Set(nameof(IsBreakEnabled), ref isBreakEnabled, value);
            }
        }

        public bool IsMealEnabled
        {
            get
            {
                return isMealEnabled;
            }
            set
            {
                // Turning meals off leaves MealStartTime and MealEndTime as they were. Equals
                // compares this flag, so two schedules that differ only here are unequal, yet they
                // produce the same hash.
                Set(nameof(IsMealEnabled), ref isMealEnabled, value);
            }
        }

        public bool IsPermanent
        {
            get
            {
                return isPermanent;
            }
            set
            {
                Set(nameof(IsPermanent), ref isPermanent, value);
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
                // MealEndTime is not checked against MealStartTime, and either may be null while
                // the other has a value.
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

        /// <summary>
        /// The Front and End pairs give the window around a punch. The class does not check their
        /// order against each other or against the shift times.
        /// </summary>
        public DateTime? PunchInAllowTimeEnd
        {
            get
            {
                return punchInAllowTimeEnd;
            }
            set
            {
                Set(nameof(PunchInAllowTimeEnd), ref punchInAllowTimeEnd, value);
            }
        }

        public DateTime? PunchInAllowTimeFront
        {
            get
            {
                return punchInAllowTimeFront;
            }
            set
            {
                Set(nameof(PunchInAllowTimeFront), ref punchInAllowTimeFront, value);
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
                // PunchInTime is stored without any check against the allow-time window or
                // StartTime.
                Set(nameof(PunchInTime), ref punchInTime, value);
            }
        }

        public DateTime? PunchOutAllowTimeEnd
        {
            get
            {
                return punchOutAllowTimeEnd;
            }
            set
            {
                Set(nameof(PunchOutAllowTimeEnd), ref punchOutAllowTimeEnd, value);
            }
        }

        public DateTime? PunchOutAllowTimeFront
        {
            get
            {
                return punchOutAllowTimeFront;
            }
            set
            {
                Set(nameof(PunchOutAllowTimeFront), ref punchOutAllowTimeFront, value);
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
                // PunchOutTime may be set while PunchInTime is still null, because nothing links
                // the two.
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
                var changed = Set(nameof(State), ref state, value);
                if (changed) RaisePropertyChanged(nameof(FullAddress));
            }
        }

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                // StartTime keeps default(DateTime) until it is first set, and no ordering against
                // EndTime is enforced.
                Set(nameof(StartTime), ref startTime, value);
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
                var changed = Set(nameof(ZipCode), ref zipCode, value);
                // ZipCode is the last of the five FullAddress inputs. Any new field passed to
                // AddressBuilder needs the same RaisePropertyChanged(nameof(FullAddress)) call, or
                // bound views keep showing the old address.
                if (changed) RaisePropertyChanged(nameof(FullAddress));
            }
        }

        /// <summary>
        /// Compares every field. Breaks is compared by reference, so two schedules holding equal
        /// but separate collections are not equal. Because the properties are mutable, an instance
        /// used as a dictionary key or set member must not change while it is stored.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or an unrelated type, which makes Equals
            // false. An instance of a derived class still passes the cast.
            var other = obj as ObservableMySchedule;
            // The conditions short-circuit left to right, so the first differing field ends the
            // comparison. Strings compare with ordinal, case-sensitive ==, so City "Austin"
            // against "austin" makes two schedules unequal. DateTime == compares ticks only and
            // ignores Kind.
            return other != null &&
                   addressLine1 == other.addressLine1 &&
                   addressLine2 == other.addressLine2 &&
                   EqualityComparer<ObservableCollection<ObservableBreak>>.Default.Equals(breaks, other.breaks) &&
                   canCreateShiftRemovalRequest == other.canCreateShiftRemovalRequest &&
                   city == other.city &&
                   confirmationState == other.confirmationState &&
                   endTime == other.endTime &&
                   globalIdentification.Equals(other.globalIdentification) &&
                   hasPendingShiftRemovalRequest == other.hasPendingShiftRemovalRequest &&
                   isBreakEnabled == other.isBreakEnabled &&
                   isMealEnabled == other.isMealEnabled &&
                   isPermanent == other.isPermanent &&
                   EqualityComparer<DateTime?>.Default.Equals(mealEndTime, other.mealEndTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(mealStartTime, other.mealStartTime) &&
                   position == other.position &&
                   EqualityComparer<DateTime?>.Default.Equals(punchInAllowTimeEnd, other.punchInAllowTimeEnd) &&
                   EqualityComparer<DateTime?>.Default.Equals(punchInAllowTimeFront, other.punchInAllowTimeFront) &&
                   EqualityComparer<DateTime?>.Default.Equals(punchInTime, other.punchInTime) &&
                   EqualityComparer<DateTime?>.Default.Equals(punchOutAllowTimeEnd, other.punchOutAllowTimeEnd) &&
                   EqualityComparer<DateTime?>.Default.Equals(punchOutAllowTimeFront, other.punchOutAllowTimeFront) &&
                   EqualityComparer<DateTime?>.Default.Equals(punchOutTime, other.punchOutTime) &&
                   state == other.state &&
                   startTime == other.startTime &&
                   worksite == other.Worksite &&
                   zipCode == other.zipCode;
        }

        /// <summary>
        /// Combines the hashes with the multiply-and-add scheme. Unchecked int overflow wraps
        /// around by default. isMealEnabled is not included, which is allowed because equal objects
        /// still get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from a fixed seed and folds in each field in the listed order. Reordering
            // these lines changes every hash value without changing equality.
            var hashCode = 1615389002;
            // A null string hashes to 0 through EqualityComparer<string>.Default, so a null
            // addressLine1 leaves only the seed multiplied by the constant.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(addressLine1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(addressLine2);
            // Uses the collection's reference hash, which matches the reference comparison in
            // Equals, so schedules sharing one Breaks instance get the same contribution.
            hashCode = hashCode * -1521134295 + EqualityComparer<ObservableCollection<ObservableBreak>>.Default.GetHashCode(breaks);
            hashCode = hashCode * -1521134295 + canCreateShiftRemovalRequest.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(city);
            hashCode = hashCode * -1521134295 + confirmationState.GetHashCode();
            hashCode = hashCode * -1521134295 + endTime.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(globalIdentification);
            hashCode = hashCode * -1521134295 + hasPendingShiftRemovalRequest.GetHashCode();
            hashCode = hashCode * -1521134295 + isBreakEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + isPermanent.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(mealEndTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(mealStartTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(position);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchInAllowTimeEnd);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchInAllowTimeFront);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchInTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchOutAllowTimeEnd);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchOutAllowTimeFront);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(punchOutTime);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(state);
            hashCode = hashCode * -1521134295 + startTime.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(worksite);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(zipCode);
            // The result changes whenever any hashed field changes, including through a property
            // setter.
            return hashCode;
        }
    }
}
