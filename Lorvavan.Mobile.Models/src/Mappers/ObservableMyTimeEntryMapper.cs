/*
 * Converts time entries between the API MyTimeEntry and the UI ObservableMyTimeEntry by copying
 * the same twelve properties in each direction, so a round trip carries those values across.
 * Single-item maps turn null into null, and the sequence maps are lazy iterators that map each
 * element as it is requested. Unlike the schedule mapper, there are no breaks or punch windows to
 * convert.
 */
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.Mappers
{
    public class ObservableMyTimeEntryMapper : IObservableMyTimeEntryMapper
    {
        /// <summary>
        /// Null in gives null out, and the sequence overload relies on this to keep null entries in
        /// place.
        /// </summary>
        public ObservableMyTimeEntry Map(MyTimeEntry myTimeEntry) =>
            myTimeEntry == null
                ? null
                : new ObservableMyTimeEntry
                  {
                      AddressLine1         = myTimeEntry.AddressLine1,
                      AddressLine2         = myTimeEntry.AddressLine2,
                      City                 = myTimeEntry.City,
                      GlobalIdentification = myTimeEntry.GlobalIdentification,
                      MealEndTime          = myTimeEntry.MealEndTime,
                      MealStartTime        = myTimeEntry.MealStartTime,
                      Position             = myTimeEntry.Position,
                      PunchInTime          = myTimeEntry.PunchInTime,
                      PunchOutTime         = myTimeEntry.PunchOutTime,
                      State                = myTimeEntry.State,
                      Worksite             = myTimeEntry.Worksite,
                      ZipCode              = myTimeEntry.ZipCode
                  };

        /// <summary>
        /// The input sequence must not be null; null elements come out as null in the same
        /// position.
        /// </summary>
        public IEnumerable<ObservableMyTimeEntry> Map(IEnumerable<MyTimeEntry> myTimeEntries)
        {
            foreach (MyTimeEntry myTimeEntry in myTimeEntries)
                yield return Map(myTimeEntry);
        }

        /// <summary>
        /// Mirrors the forward map over the same twelve properties. Any change to one direction
        /// needs the matching change here to keep round trips consistent.
        /// </summary>
        public MyTimeEntry Map(ObservableMyTimeEntry observableMyTimeEntry) =>
            observableMyTimeEntry == null
                ? null
                : new MyTimeEntry
                  {
                      AddressLine1         = observableMyTimeEntry.AddressLine1,
                      AddressLine2         = observableMyTimeEntry.AddressLine2,
                      City                 = observableMyTimeEntry.City,
                      GlobalIdentification = observableMyTimeEntry.GlobalIdentification,
                      MealEndTime          = observableMyTimeEntry.MealEndTime,
                      MealStartTime        = observableMyTimeEntry.MealStartTime,
                      Position             = observableMyTimeEntry.Position,
                      PunchInTime          = observableMyTimeEntry.PunchInTime,
                      PunchOutTime         = observableMyTimeEntry.PunchOutTime,
                      State                = observableMyTimeEntry.State,
                      Worksite             = observableMyTimeEntry.Worksite,
                      ZipCode              = observableMyTimeEntry.ZipCode
                  };

        /// <summary>
        /// Follows the same contract as the forward sequence map: the input must not be null,
        /// mapping is lazy, and nulls keep their position.
        /// </summary>
        public IEnumerable<MyTimeEntry> Map(IEnumerable<ObservableMyTimeEntry> observableMyTimeEntries)
        {
            foreach (ObservableMyTimeEntry observableMyTimeEntry in observableMyTimeEntries)
                yield return Map(observableMyTimeEntry);
        }
    }
}
