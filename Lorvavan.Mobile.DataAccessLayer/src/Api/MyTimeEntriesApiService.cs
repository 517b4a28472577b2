using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the MyTimeEntries controller, covering paged listing, details, and the four
    /// punch actions that clock shifts and meals in and out.
    /// </summary>
    public class MyTimeEntriesApiService : IMyTimeEntriesApiService
    {
        private const string CONTROLLER_NAME = "MyTimeEntries";
        private readonly ILorvavanRestClient restClient;

        public MyTimeEntriesApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the Get endpoint and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="divisionGuid">A <see langword="Guid"/> that represents the divison ID that the search occurs in.</param>
        /// <param name="pageIndex">An offset page that will be returned in the search.</param>
        /// <param name="pageSize">The number of searches that will be returned in the dataset.</param>
        /// <returns>Returns a list of <see cref="MyTimeEntry"/>.</returns>
        public async Task<CommonResponse<List<MyTimeEntry>>> GetAsync(Guid divisionGuid, int pageIndex, int pageSize)
        {
            // Guid and int values need no invariant formatting here, unlike the punch paths below
            // that carry doubles.
            var path = $"/{CONTROLLER_NAME}/Get?divisionGuid={divisionGuid}&pageIndex={pageIndex}&pageSize={pageSize}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<List<MyTimeEntry>>();
        }

        /// <summary>
        /// Uses the GetDetails endpoint and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="timeEntryGuid">A <see langword="Guid"/> that represents the time entry that will be retrieved.</param>
        /// <returns>Returns a <see cref="MyTimeEntry"/>.</returns>
        public async Task<CommonResponse<MyTimeEntry>> GetDetailsAsync(Guid timeEntryGuid)
        {
            var path = $"/{CONTROLLER_NAME}/GetDetails?timeEntryGuid={timeEntryGuid}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<MyTimeEntry>();
        }

        #region Punch Actions

        /// <summary>
        /// Uses the StartShift punch action on POST and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="employeeGuid">A <see langword="Guid"/> that represents the Employee Id that is linked to the employee in the device.</param>
        /// <param name="mobileDeviceGuid">A <see langword="Guid"/> that represents the mobile device Id that the punch will occur in.</param>
        /// <param name="latitude">The Lattitude of where the punch occured.</param>
        /// <param name="longitude">The Longitude of where the punch occured.</param>
        /// <returns>Returns a <see cref="MyTimeEntryPunchActionResponse"/> that contains the time entry and a list of error messages.</returns>
        public async Task<CommonResponse<MyTimeEntryPunchActionResponse>> StartShiftAsync(Guid employeeGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // FormattableString.Invariant keeps the decimal separator a dot. Under a culture such
            // as German, a plain interpolation would render 51.5 as "51,5", which breaks the query
            // value and can split it at the comma.
            var path = FormattableString.Invariant($"/{CONTROLLER_NAME}/StartShift?employeeGuid={employeeGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude}&longitude={longitude}");
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MyTimeEntryPunchActionResponse>();
        }

        /// <summary>
        /// Uses the EndShift punch action on POST and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="timeEntryGuid">A <see langword="Guid"/> that represents the Time Entry Id the punch will take place on.</param>
        /// <param name="mobileDeviceGuid">A <see langword="Guid"/> that represents the mobile device Id that the punch will occur in.</param>
        /// <param name="latitude">The Lattitude of where the punch occured.</param>
        /// <param name="longitude">The Longitude of where the punch occured.</param>
        /// <returns>Returns a <see cref="MyTimeEntryPunchActionResponse"/> that contains the time entry and a list of error messages.</returns>
        public async Task<CommonResponse<MyTimeEntryPunchActionResponse>> EndShiftAsync(Guid timeEntryGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Invariant formatting for the same reason as StartShift. Here the time entry Guid,
            // not the employee Guid, identifies what is punched.
            var path = FormattableString.Invariant($"/{CONTROLLER_NAME}/EndShift?timeEntryGuid={timeEntryGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude}&longitude={longitude}");
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MyTimeEntryPunchActionResponse>();
        }

        /// <summary>
        /// Uses the StartMeal punch action on POST and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="timeEntryGuid">A <see langword="Guid"/> that represents the Time Entry Id the punch will take place on.</param>
        /// <param name="mobileDeviceGuid">A <see langword="Guid"/> that represents the mobile device Id that the punch will occur in.</param>
        /// <param name="latitude">The Lattitude of where the punch occured.</param>
        /// <param name="longitude">The Longitude of where the punch occured.</param>
        /// <returns>Returns a <see cref="MyTimeEntryPunchActionResponse"/> that contains the time entry and a list of error messages.</returns>
        public async Task<CommonResponse<MyTimeEntryPunchActionResponse>> StartMealAsync(Guid timeEntryGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Invariant formatting is required for the coordinates, so dropping it makes meal
            // punches culture-dependent.
            var path = FormattableString.Invariant($"/{CONTROLLER_NAME}/StartMeal?timeEntryGuid={timeEntryGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude}&longitude={longitude}");
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MyTimeEntryPunchActionResponse>();
        }

        /// <summary>
        /// Uses the EndMeal punch action on POST and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="timeEntryGuid">A <see langword="Guid"/> that represents the Time Entry Id the punch will take place on.</param>
        /// <param name="mobileDeviceGuid">A <see langword="Guid"/> that represents the mobile device Id that the punch will occur in.</param>
        /// <param name="latitude">The Lattitude of where the punch occured.</param>
        /// <param name="longitude">The Longitude of where the punch occured.</param>
        /// <returns>Returns a <see cref="MyTimeEntryPunchActionResponse"/> that contains the time entry and a list of error messages.</returns>
        public async Task<CommonResponse<MyTimeEntryPunchActionResponse>> EndMealAsync(Guid timeEntryGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Invariant formatting is required here as in the other punch calls.
            var path = FormattableString.Invariant($"/{CONTROLLER_NAME}/EndMeal?timeEntryGuid={timeEntryGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude}&longitude={longitude}");
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MyTimeEntryPunchActionResponse>();
        }

        #endregion
    }
}
