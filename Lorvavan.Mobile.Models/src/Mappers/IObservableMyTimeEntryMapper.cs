/*
 * Contract for converting time entries between the API model and the observable UI model in both
 * directions, for single items and sequences.
 */
using System.Collections.Generic;

using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Models.Mappers
{
    public interface IObservableMyTimeEntryMapper
    {
        ObservableMyTimeEntry Map(MyTimeEntry myTimeEntry);
        IEnumerable<ObservableMyTimeEntry> Map(IEnumerable<MyTimeEntry> myTimeEntries);

        MyTimeEntry Map(ObservableMyTimeEntry observableMyTimeEntry);
        IEnumerable<MyTimeEntry> Map(IEnumerable<ObservableMyTimeEntry> observableMyTimeEntries);
    }
}
