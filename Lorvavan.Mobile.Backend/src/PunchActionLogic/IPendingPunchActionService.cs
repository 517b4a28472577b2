/*
 * Contract pairing five Boolean checks with five asynchronous actions for punch in, meal start and
 * end, and break start and end on a MySchedule. The break checks also take the Break concerned,
 * but none of the actions does: each action takes the schedule, a mobile device Guid and a
 * Xamarin.Essentials Location, and returns a Task of CommonResponse wrapping
 * MySchedulePunchActionResponse.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Backend.PunchActionLogic
{
    public interface IPendingPunchActionService
    {
        Boolean IsPendingPunchInRequired(MySchedule schedule);
        Boolean IsPendingMealStartRequired(MySchedule schedule);
        Boolean IsPendingMealEndRequired(MySchedule schedule);
        Boolean IsPendingBreakStartRequired(MySchedule schedule, Break @break);
        Boolean IsPendingBreakEndRequired(MySchedule schedule, Break @break);

        Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingPunchInActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location);
        Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingMealStartActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location);
        Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingMealEndActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location);
        Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingBreakStartActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location);
        Task<CommonResponse<MySchedulePunchActionResponse>> PerformPendingBreakEndActionAsync(MySchedule schedule, Guid mobileDeviceGuid, Location location);
    }
}
