/*
 * Wraps the MySchedules controller: two GET queries return a paged schedule list or one schedule's
 * details, and fourteen POST calls record shift, meal and break punches or manage shift removal
 * requests. Every method builds a relative path from CONTROLLER_NAME and its arguments, awaits the
 * single injected rest client, and converts the returned envelope to its typed payload with
 * ConvertFromObject. Punches come in start and end pairs for shifts, meals and breaks, and each
 * pair has a pending variant that adds an explicit time. The class keeps no state beyond the
 * client, so it imposes no call order itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Schedule queries and time punches against the MySchedules controller; punch calls POST with
    /// no body, carrying every value in the query string.
    /// </summary>
    public class MySchedulesApiService : IMySchedulesApiService
    {
        /// <summary>
        /// Leading path segment for all sixteen calls; changing it reroutes every one of them.
        /// </summary>
        private const string CONTROLLER_NAME = "MySchedules";

        /// <summary>
        /// Set once by the constructor and shared by every method; each path passed to it is
        /// relative and begins with a slash.
        /// </summary>
        private readonly ILorvavanRestClient restClient;

        /// <summary>
        /// The client is stored as given; a null one is not caught here and only fails with a
        /// NullReferenceException when a method first calls it.
        /// </summary>
        public MySchedulesApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Page index and size pass through unchecked; the server defines whether indexing starts
        /// at zero and how out-of-range pages are treated.
        /// </summary>
        public async Task<CommonResponse<List<MySchedule>>> GetAsync(Guid divisionGuid, int pageIndex, int pageSize)
        {
            // Guids interpolate in the default hyphenated form of 32 hex digits and non-negative
            // ints as plain digits, so for page 2 of size 20 the query ends
            // pageIndex=2&pageSize=20 and needs no encoding.
            var path = $"/{CONTROLLER_NAME}/Get?divisionGuid={divisionGuid}&pageIndex={pageIndex}&pageSize={pageSize}";

            var responseWithObject = await restClient.GetAsync(path);
            // ConvertFromObject produces the CommonResponse<List<MySchedule>> returned to the
            // caller, the same conversion step every method here ends with.
            return responseWithObject.ConvertFromObject<List<MySchedule>>();
        }

        public async Task<CommonResponse<MySchedule>> GetDetailsAsync(Guid scheduleGuid)
        {
            // Addressed by schedule GUID alone, with no division or paging, unlike GetAsync.
            var path = $"/{CONTROLLER_NAME}/GetDetails?scheduleGuid={scheduleGuid}";

            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<MySchedule>();
        }

        /// <summary>
        /// Coordinates are formatted with the invariant culture, so a locale using a comma decimal
        /// separator still sends 45.5.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartShiftAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Example: longitude -73.25 formats as -73.25 in any culture, so the query ends
            // latitude=45.5&longitude=-73.25; only the action segment separates this query from
            // EndShift and the non-pending meal and break punches.
            var path = $"/{CONTROLLER_NAME}/StartShift?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            // All twelve punch methods convert to MySchedulePunchActionResponse, so one result
            // type covers every punch outcome.
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndShiftAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Same parameters as StartShift; the EndShift segment is the only difference the
            // server sees.
            var path = $"/{CONTROLLER_NAME}/EndShift?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        /// <summary>
        /// The pending time uses DateTime's default culture-sensitive ToString with no Kind or
        /// offset, so the server's parsing culture and time zone decide what instant it means.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingShiftAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingStartTime, double latitude, double longitude)
        {
            // Differs from StartShift only by the action segment and the pendingStartTime
            // parameter placed after the GUIDs; the coordinates keep the invariant formatting.
            var path = $"/{CONTROLLER_NAME}/StartPendingShift?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingStartTime={pendingStartTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingShiftAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingEndTime, double latitude, double longitude)
        {
            // The time goes under the name pendingEndTime here, not pendingStartTime; keep each
            // name matched to its action when editing these paths.
            var path = $"/{CONTROLLER_NAME}/EndPendingShift?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingEndTime={pendingEndTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        /// <summary>
        /// Meal punches follow the same pattern as shifts: start and end send the current location,
        /// and the pending variants add an explicit time.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartMealAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Only the path segment changes between shift, meal and break punches, so a wrong
            // segment here would send the punch under that other action.
            var path = $"/{CONTROLLER_NAME}/StartMeal?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndMealAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // EndMeal pairs with StartMeal; both send the device GUID and coordinates along with
            // the schedule GUID.
            var path = $"/{CONTROLLER_NAME}/EndMeal?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingMealAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingStartTime, double latitude, double longitude)
        {
            // Same parameters as StartPendingShiftAsync, including the default-formatted
            // pendingStartTime; only the StartPendingMeal segment differs.
            var path = $"/{CONTROLLER_NAME}/StartPendingMeal?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingStartTime={pendingStartTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingMealAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingEndTime, double latitude, double longitude)
        {
            // Uses pendingEndTime like EndPendingShiftAsync; the time is interpolated with the
            // same default formatting.
            var path = $"/{CONTROLLER_NAME}/EndPendingMeal?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingEndTime={pendingEndTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        /// <summary>
        /// Break punches repeat the shift and meal pattern, with the same culture-dependent
        /// formatting of times.
        /// </summary>
        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartBreakAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // Break punches use the same four-value query as shift and meal punches; the
            // StartBreak segment alone marks the action.
            var path = $"/{CONTROLLER_NAME}/StartBreak?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndBreakAsync(Guid scheduleGuid, Guid mobileDeviceGuid, double latitude, double longitude)
        {
            // This class keeps no record of a prior StartBreak call, so it sends EndBreak whether
            // or not one was made.
            var path = $"/{CONTROLLER_NAME}/EndBreak?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> StartPendingBreakAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingStartTime, double latitude, double longitude)
        {
            // Pending break start: the explicit time goes in pendingStartTime, placed after the
            // GUIDs as in the shift and meal variants.
            var path = $"/{CONTROLLER_NAME}/StartPendingBreak?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingStartTime={pendingStartTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        public async Task<CommonResponse<MySchedulePunchActionResponse>> EndPendingBreakAsync(Guid scheduleGuid, Guid mobileDeviceGuid, DateTime pendingEndTime, double latitude, double longitude)
        {
            // Last of the twelve punch methods; its query ends with the coordinates after
            // pendingEndTime, matching EndPendingShiftAsync and EndPendingMealAsync.
            var path = $"/{CONTROLLER_NAME}/EndPendingBreak?scheduleGuid={scheduleGuid}&mobileDeviceGuid={mobileDeviceGuid}&pendingEndTime={pendingEndTime}&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<MySchedulePunchActionResponse>();
        }

        /// <summary>
        /// Only the schedule GUID is sent; the bool payload carries the server's answer to the
        /// removal request.
        /// </summary>
        public async Task<CommonResponse<bool>> CreateShiftRemovalRequestAsync(Guid scheduleGuid)
        {
            // Unlike the punches, no device GUID or location is sent; the POST carries the
            // schedule GUID as its sole parameter.
            var path = $"/{CONTROLLER_NAME}/CreateShiftRemovalRequest?scheduleGuid={scheduleGuid}";

            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Counterpart to CreateShiftRemovalRequestAsync; it targets a pending request for the same
        /// schedule GUID.
        /// </summary>
        public async Task<CommonResponse<bool>> CancelPendingShiftRemovalRequestAsync(Guid scheduleGuid)
        {
            // Same single-GUID query as the create call; only the action segment tells the server
            // to cancel rather than create.
            var path = $"/{CONTROLLER_NAME}/CancelPendingShiftRemovalRequest?scheduleGuid={scheduleGuid}";

            var responseWithObject = await restClient.PostAsync(path);
            // Converted to bool like the create call, so callers can treat the two results alike.
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
