/*
 * Declares the schedule calls: a paged MySchedule list for one division, the details of one
 * schedule, a set of punch actions, and a request to remove a shift or cancel a pending removal.
 * Punch actions come in start/end pairs for shift, meal and break, and each pair has a pending
 * variant. Every punch call names the schedule and the mobile device, passes a latitude and a
 * longitude, and returns a MySchedulePunchActionResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMySchedulesApiService
    {
        /// <summary>
        /// The page is chosen by pageIndex and pageSize. Both are plain ints with no range stated
        /// here, so callers must supply values the server accepts.
        /// </summary>
        Task<CommonResponse<List<MySchedule>>> GetAsync(
            Guid divisionGuid,
            int pageIndex,
            int pageSize);

        Task<CommonResponse<MySchedule>> GetDetailsAsync(
            Guid scheduleGuid);

        /// <summary>
        /// Latitude comes before longitude. Both are doubles, so swapping them still compiles.
        /// </summary>
        Task<CommonResponse<MySchedulePunchActionResponse>> StartShiftAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndShiftAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        /// <summary>
        /// Each pending variant differs from its plain counterpart only by an extra DateTime
        /// (pendingStartTime or pendingEndTime), placed between the device Guid and the
        /// coordinates. The plain variants carry no time at all.
        /// </summary>
        Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingShiftAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingStartTime,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingShiftAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingEndTime,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> StartMealAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndMealAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingMealAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingStartTime,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingMealAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingEndTime,
            double latitude,
            double longitude);
        
        Task<CommonResponse<MySchedulePunchActionResponse>> StartBreakAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndBreakAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingBreakAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingStartTime,
            double latitude,
            double longitude);

        Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingBreakAsync(
            Guid scheduleGuid,
            Guid mobileDeviceGuid,
            DateTime pendingEndTime,
            double latitude,
            double longitude);

        /// <summary>
        /// Both removal calls take only the schedule Guid, with no device or location, and report
        /// their outcome as a bool.
        /// </summary>
        Task<CommonResponse<bool>> CreateShiftRemovalRequestAsync(
            Guid scheduleGuid);

        Task<CommonResponse<bool>> CancelPendingShiftRemovalRequestAsync(
            Guid scheduleGuid);
    }
}
