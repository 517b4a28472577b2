/*
 * Declares time-entry calls: a paged MyTimeEntry list for a division, the details of one entry,
 * and start/end punches for a shift and a meal. Each punch sends the mobile device Guid with a
 * latitude and a longitude and returns a MyTimeEntryPunchActionResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMyTimeEntriesApiService
    {
        Task<CommonResponse<List<MyTimeEntry>>> GetAsync(
            Guid divisionGuid,
            int pageIndex,
            int pageSize);

        Task<CommonResponse<MyTimeEntry>> GetDetailsAsync(
            Guid timeEntryGuid);

        /// <summary>
        /// StartShiftAsync is the only punch keyed by an employee Guid. EndShift, StartMeal and
        /// EndMeal each take a time entry Guid instead.
        /// </summary>
        Task<CommonResponse<MyTimeEntryPunchActionResponse>> StartShiftAsync(
            Guid employeeGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MyTimeEntryPunchActionResponse>> EndShiftAsync(
            Guid timeEntryGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MyTimeEntryPunchActionResponse>> StartMealAsync(
            Guid timeEntryGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);

        Task<CommonResponse<MyTimeEntryPunchActionResponse>> EndMealAsync(
            Guid timeEntryGuid,
            Guid mobileDeviceGuid,
            double latitude,
            double longitude);
    }
}
