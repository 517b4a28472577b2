/*
 * Contract for converting schedules between the API model and the observable UI model in both
 * directions, for single items and sequences.
 */
using System.Collections.Generic;

using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface IObservableMyScheduleMapper
    {
        ObservableMySchedule Map(MySchedule mySchedule);
        IEnumerable<ObservableMySchedule> Map(IEnumerable<MySchedule> mySchedules);

        MySchedule Map(ObservableMySchedule observableMySchedule);
        IEnumerable<MySchedule> Map(IEnumerable<ObservableMySchedule> observableMySchedules);
    }
}
