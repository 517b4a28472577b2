/*
 * Contract for creating a shift removal request, or cancelling a pending one, for one
 * ObservableMySchedule entry.
 */
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IShiftRemovalRequestService
    {
        void CreateShiftRemovalRequestAsync(ObservableMySchedule observableMySchedule);
        void CancelPendingShiftRemovalRequestAsync(ObservableMySchedule observableMySchedule);
    }
}
