/*
 * Describes one scheduled shift: its times, meal and break windows, punch-in and punch-out
 * allowance windows, confirmation and shift-removal flags, and worksite address. The address parts
 * feed FullAddress through AddressBuilder, which computes it on each read and does not store it.
 * Equals and GetHashCode use every stored property, and the constructor starts Breaks as an empty
 * list so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.TextBuilders;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class MySchedule
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public List<Break> Breaks { get; set; }
        public bool CanCreateShiftRemovalRequest { get; set; }
        public string City { get; set; }
        public ScheduleConfirmationState ConfirmationState { get; set; }
        /// <summary>
        /// StartTime and EndTime are required DateTime values and hold DateTime.MinValue on a
        /// schedule created with new MySchedule() until assigned.
        /// </summary>
        public DateTime EndTime { get; set; }
        public Guid GlobalIdentification { get; set; }
        public bool HasPendingShiftRemovalRequest { get; set; }
        public bool IsBreakEnabled { get; set; }
        public bool IsMealEnabled { get; set; }
        public bool IsPermanent { get; set; }
        public DateTime? MealEndTime { get; set; }
        public DateTime? MealStartTime { get; set; }
        public string Position { get; set; }
        public DateTime? PunchInAllowTimeEnd { get; set; }
        public DateTime? PunchInAllowTimeFront { get; set; }
        public DateTime? PunchInTime { get; set; }
        public DateTime? PunchOutAllowTimeEnd { get; set; }
        public DateTime? PunchOutAllowTimeFront { get; set; }
        public DateTime? PunchOutTime { get; set; }
        public DateTime StartTime { get; set; }
        public string State { get; set; }
        public string Worksite { get; set; }
        public string ZipCode { get; set; }

        public string FullAddress
        {
            get
            {
                return AddressBuilder.BuildAddress(AddressLine1, AddressLine2, City, State, ZipCode);
            }
        }

        /// <summary>
        /// Breaks starts non-null, but its public setter still allows it to be replaced with null
        /// later.
        /// </summary>
        public MySchedule()
        {
            Breaks = new List<Break>();
        }

        /// <summary>
        /// Breaks is compared by list reference, because List&lt;T&gt; does not override Equals, so
        /// two schedules holding separate lists with the same breaks are unequal. DateTime fields
        /// compare by ticks only, ignoring DateTimeKind, and nullable times match when both are
        /// null. FullAddress is left out because it derives from fields already compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is MySchedule schedule &&
                   AddressLine1 == schedule.AddressLine1 &&
                   AddressLine2 == schedule.AddressLine2 &&
                   EqualityComparer<List<Break>>.Default.Equals(Breaks, schedule.Breaks) &&
                   CanCreateShiftRemovalRequest == schedule.CanCreateShiftRemovalRequest &&
                   City == schedule.City &&
                   ConfirmationState == schedule.ConfirmationState &&
                   EndTime == schedule.EndTime &&
                   GlobalIdentification.Equals(schedule.GlobalIdentification) &&
                   HasPendingShiftRemovalRequest == schedule.HasPendingShiftRemovalRequest &&
                   IsBreakEnabled == schedule.IsBreakEnabled &&
                   IsMealEnabled == schedule.IsMealEnabled &&
                   IsPermanent == schedule.IsPermanent &&
                   MealEndTime == schedule.MealEndTime &&
                   MealStartTime == schedule.MealStartTime &&
                   Position == schedule.Position &&
                   PunchInAllowTimeEnd == schedule.PunchInAllowTimeEnd &&
                   PunchInAllowTimeFront == schedule.PunchInAllowTimeFront &&
                   PunchInTime == schedule.PunchInTime &&
                   PunchOutAllowTimeEnd == schedule.PunchOutAllowTimeEnd &&
                   PunchOutAllowTimeFront == schedule.PunchOutAllowTimeFront &&
                   PunchOutTime == schedule.PunchOutTime &&
                   StartTime == schedule.StartTime &&
                   State == schedule.State &&
                   Worksite == schedule.Worksite &&
                   ZipCode == schedule.ZipCode;
        }

        /// <summary>
        /// Mirrors Equals field for field. Breaks adds its list instance's hash, so adding a break
        /// to the same list leaves this hash unchanged, while assigning a new list changes it;
        /// nullable times with no value add 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -1448474941;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine1);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AddressLine2);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Break>>.Default.GetHashCode(Breaks);
            hashCode = hashCode * -1521134295 + CanCreateShiftRemovalRequest.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(City);
            hashCode = hashCode * -1521134295 + ConfirmationState.GetHashCode();
            hashCode = hashCode * -1521134295 + EndTime.GetHashCode();
            hashCode = hashCode * -1521134295 + GlobalIdentification.GetHashCode();
            hashCode = hashCode * -1521134295 + HasPendingShiftRemovalRequest.GetHashCode();
            hashCode = hashCode * -1521134295 + IsBreakEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + IsMealEnabled.GetHashCode();
            hashCode = hashCode * -1521134295 + IsPermanent.GetHashCode();
            hashCode = hashCode * -1521134295 + MealEndTime.GetHashCode();
            hashCode = hashCode * -1521134295 + MealStartTime.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Position);
            hashCode = hashCode * -1521134295 + PunchInAllowTimeEnd.GetHashCode();
            hashCode = hashCode * -1521134295 + PunchInAllowTimeFront.GetHashCode();
            hashCode = hashCode * -1521134295 + PunchInTime.GetHashCode();
            hashCode = hashCode * -1521134295 + PunchOutAllowTimeEnd.GetHashCode();
            hashCode = hashCode * -1521134295 + PunchOutAllowTimeFront.GetHashCode();
            hashCode = hashCode * -1521134295 + PunchOutTime.GetHashCode();
            hashCode = hashCode * -1521134295 + StartTime.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(State);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Worksite);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ZipCode);
            return hashCode;
        }
    }
}
