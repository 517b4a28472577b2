/*
 * Converts schedule shifts between the API MySchedule and the UI ObservableMySchedule, copying
 * every field one-to-one and converting breaks separately. The API break list becomes an
 * ObservableCollection for the UI, and on the way back the collection becomes a List. Private Map
 * overloads handle single breaks and break sequences, while the public overloads handle single
 * schedules and lazy sequences of them. A schedule with no real breaks gets one blank placeholder
 * break in the UI model, which maps back to one Break rather than to an empty list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.Mappers
{
    public class ObservableMyScheduleMapper : IObservableMyScheduleMapper
    {
        /// <summary>
        /// Returns null for a null break, so null entries keep their position through sequence
        /// mapping.
        /// </summary>
        ObservableBreak Map(Break @break) =>
            @break == null
                ? null
                : new ObservableBreak
                  {
                      EndTime = @break.EndTime, StartTime = @break.StartTime
                  };

        /// <summary>
        /// Lazily maps each break in order. A non-null but empty sequence yields a single null
        /// entry.
        /// </summary>
        IEnumerable<ObservableBreak> Map(IEnumerable<Break> breaks)
        {
            if (breaks == null || !breaks.Any())
                yield return null;
            foreach (Break @break in breaks)
                yield return Map(@break);
        }

        /// <summary>
        /// Reverse of the single-break map: it copies only the two times, and a null
        /// ObservableBreak becomes a null Break.
        /// </summary>
        Break Map(ObservableBreak observableBreak) =>
            observableBreak == null
                ? null
                : new Break
                  {
                      EndTime = observableBreak.EndTime, StartTime = observableBreak.StartTime
                  };

        /// <summary>
        /// Has no null guard, so the input must not be null. Mapping runs only when the caller
        /// enumerates the result.
        /// </summary>
        IEnumerable<Break> Map(IEnumerable<ObservableBreak> observableBreaks)
        {
            foreach (ObservableBreak observableBreak in observableBreaks)
                yield return Map(observableBreak);
        }

        /// <summary>
        /// mySchedule must not be null, since its Breaks property is read before any check.
        /// </summary>
        public ObservableMySchedule Map(MySchedule mySchedule)
        {
            IEnumerable<ObservableBreak> observableBreaks;
            // A list that is null, empty or holds only null entries is replaced by one blank
            // ObservableBreak, so the UI always has at least one break row. A list with at least
            // one real break is mapped as is, including any nulls in it.
            if (mySchedule.Breaks == null || !mySchedule.Breaks.Any(b => b != null))
                observableBreaks = new List<ObservableBreak> { new ObservableBreak() };
            else
                observableBreaks = Map(mySchedule.Breaks);
            // The collection constructor enumerates the lazy break sequence here, so each break is
            // converted once, at this point.
            var observableBreaksCollection = new ObservableCollection<ObservableBreak>(observableBreaks);

            var observableMySchedule = new ObservableMySchedule
                                       {
                                           AddressLine1                  = mySchedule.AddressLine1,
                                           AddressLine2                  = mySchedule.AddressLine2,
                                           Breaks                        = observableBreaksCollection,
                                           CanCreateShiftRemovalRequest  = mySchedule.CanCreateShiftRemovalRequest,
                                           City                          = mySchedule.City,
                                           ConfirmationState             = mySchedule.ConfirmationState,
                                           EndTime                       = mySchedule.EndTime,
                                           GlobalIdentification          = mySchedule.GlobalIdentification,
                                           HasPendingShiftRemovalRequest = mySchedule.HasPendingShiftRemovalRequest,
                                           IsBreakEnabled                = mySchedule.IsBreakEnabled,
                                           IsMealEnabled                 = mySchedule.IsMealEnabled,
                                           IsPermanent                   = mySchedule.IsPermanent,
                                           MealEndTime                   = mySchedule.MealEndTime,
                                           MealStartTime                 = mySchedule.MealStartTime,
                                           Position                      = mySchedule.Position,
                                           PunchInAllowTimeEnd           = mySchedule.PunchInAllowTimeEnd,
                                           PunchInAllowTimeFront         = mySchedule.PunchInAllowTimeFront,
                                           PunchInTime                   = mySchedule.PunchInTime,
                                           PunchOutAllowTimeEnd          = mySchedule.PunchOutAllowTimeEnd,
                                           PunchOutAllowTimeFront        = mySchedule.PunchOutAllowTimeFront,
                                           PunchOutTime                  = mySchedule.PunchOutTime,
                                           StartTime                     = mySchedule.StartTime,
                                           State                         = mySchedule.State,
                                           Worksite                      = mySchedule.Worksite,
                                           ZipCode                       = mySchedule.ZipCode
                                       };

            return observableMySchedule;
        }

        /// <summary>
        /// Returns an empty sequence for null or empty input. Any() reads the first element, and
        /// the foreach then enumerates the source again from the start. Nothing runs until the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<ObservableMySchedule> Map(IEnumerable<MySchedule> mySchedules)
        {
            if (mySchedules == null || !mySchedules.Any())
                yield break;
            foreach (MySchedule mySchedule in mySchedules)
                yield return Map(mySchedule);
        }
        
        /// <summary>
        /// observableMySchedule must not be null. Breaks always comes back as a List, never null:
        /// it is empty when the UI collection is null or holds only nulls.
        /// </summary>
        public MySchedule Map(ObservableMySchedule observableMySchedule)
        {
            var breaks = new List<Break>();
            // The blank placeholder from the forward map is not null, so it passes this check. A
            // schedule mapped out with no breaks therefore returns with one Break carrying
            // whatever times a new ObservableBreak holds.
            if (observableMySchedule.Breaks != null && observableMySchedule.Breaks.Any(b => b != null))
            {
                IEnumerable<Break> breaksQuery = Map(observableMySchedule.Breaks);
                // Copying into a List forces the lazy break mapping now, so the MySchedule holds
                // concrete breaks rather than a deferred query over the UI collection.
                breaks = new List<Break>(breaksQuery);
            }

            var mySchedule = new MySchedule
                             {
                                 AddressLine1                  = observableMySchedule.AddressLine1,
                                 AddressLine2                  = observableMySchedule.AddressLine2,
                                 Breaks                        = breaks,
                                 CanCreateShiftRemovalRequest  = observableMySchedule.CanCreateShiftRemovalRequest,
                                 City                          = observableMySchedule.City,
                                 ConfirmationState             = observableMySchedule.ConfirmationState,
                                 EndTime                       = observableMySchedule.EndTime,
                                 GlobalIdentification          = observableMySchedule.GlobalIdentification,
                                 HasPendingShiftRemovalRequest = observableMySchedule.HasPendingShiftRemovalRequest,
                                 IsBreakEnabled                = observableMySchedule.IsBreakEnabled,
                                 IsMealEnabled                 = observableMySchedule.IsMealEnabled,
                                 IsPermanent                   = observableMySchedule.IsPermanent,
                                 MealEndTime                   = observableMySchedule.MealEndTime,
                                 MealStartTime                 = observableMySchedule.MealStartTime,
                                 Position                      = observableMySchedule.Position,
                                 PunchInAllowTimeEnd           = observableMySchedule.PunchInAllowTimeEnd,
                                 PunchInAllowTimeFront         = observableMySchedule.PunchInAllowTimeFront,
                                 PunchInTime                   = observableMySchedule.PunchInTime,
                                 PunchOutAllowTimeEnd          = observableMySchedule.PunchOutAllowTimeEnd,
                                 PunchOutAllowTimeFront        = observableMySchedule.PunchOutAllowTimeFront,
                                 PunchOutTime                  = observableMySchedule.PunchOutTime,
                                 StartTime                     = observableMySchedule.StartTime,
                                 State                         = observableMySchedule.State,
                                 Worksite                      = observableMySchedule.Worksite,
                                 ZipCode                       = observableMySchedule.ZipCode
                             };

            return mySchedule;
        }

        /// <summary>
        /// Has no null guard: a null argument throws once enumeration begins. Each schedule is
        /// mapped only as it is requested.
        /// </summary>
        public IEnumerable<MySchedule> Map(IEnumerable<ObservableMySchedule> observableMySchedules)
        {
            foreach (ObservableMySchedule observableMySchedule in observableMySchedules)
                yield return Map(observableMySchedule);
        }
    }
}
