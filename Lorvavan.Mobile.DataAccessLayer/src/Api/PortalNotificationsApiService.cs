using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the PortalNotifications controller, covering paged lists, single reads, counts,
    /// and marking as read.
    /// </summary>
    public class PortalNotificationsApiService : IPortalNotificationsApiService
    {
        private const string CONTROLLER_NAME = "PortalNotifications";
        private readonly ILorvavanRestClient restClient;

        public PortalNotificationsApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on GetNotifications action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="pageIndex">An offset page that will be returned in the search.</param>
        /// <param name="pageSize">The number of searches that will be returned in the dataset.</param>
        /// <returns>A list of <see cref="PortalNotification"/>.</returns>
        public async Task<CommonResponse<List<PortalNotification>>> GetNotificationsAsync(int pageIndex, int pageSize)
        {
            var path = $"/{CONTROLLER_NAME}/GetNotifications?pageIndex={pageIndex}&pageSize={pageSize}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<List<PortalNotification>>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on GetUnreadNotifications action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="pageIndex">An offset page that will be returned in the search.</param>
        /// <param name="pageSize">The number of searches that will be returned in the dataset.</param>
        /// <returns>A list of <see cref="PortalNotification"/>.</returns>
        public async Task<CommonResponse<List<PortalNotification>>> GetUnreadNotificationsAsync(int pageIndex, int pageSize)
        {
            // Same paging parameters as GetNotifications, but this action returns unread items
            // only.
            var path = $"/{CONTROLLER_NAME}/GetUnreadNotifications?pageIndex={pageIndex}&pageSize={pageSize}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<List<PortalNotification>>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on GetNotification action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="notificationGuid">A <see langword="Guid"/> that represents the <see cref="PortalNotification"/> that will be retrieved.</param>
        /// <returns>A <see cref="PortalNotification"/>.</returns>
        public async Task<CommonResponse<PortalNotification>> GetNotificationAsync(Guid notificationGuid)
        {
            var path = $"/{CONTROLLER_NAME}/GetNotification?notificationGuid={notificationGuid}";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<PortalNotification>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on CheckHasUnreadNotifications action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a <strong>boolean</strong> stating if there are unread notifications.</returns>
        public async Task<CommonResponse<bool>> CheckHasUnreadNotificationsAsync()
        {
            // These three paths repeat the controller name literally instead of using
            // CONTROLLER_NAME, so renaming the constant does not change them.
            var path = $"/PortalNotifications/CheckHasUnreadNotifications";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on GetUnreadNotificationCount action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a <strong>long</strong> type stating the number of unread notifications.</returns>
        public async Task<CommonResponse<long>> GetUnreadNotificationCountAsync()
        {
            var path = $"/PortalNotifications/GetUnreadNotificationCount";
            var responseWithObject = await restClient.GetAsync(path);
            // The counts convert to long, so callers keep a 64-bit value and must narrow it
            // themselves to display it as an int.
            return responseWithObject.ConvertFromObject<long>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on GetTotalNotificationCount action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a <strong>long</strong> type stating the number of total notifications.</returns>
        public async Task<CommonResponse<long>> GetTotalNotificationCountAsync()
        {
            var path = $"/PortalNotifications/GetTotalNotificationCount";
            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<long>();
        }

        /// <summary>
        /// Uses the PortalNotifications endpoint on MarkAsRead action and return a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <param name="notificationGuid">A <see langword="Guid"/> that represents the <see cref="PortalNotification"/> that will be marked as "Read".</param>
        /// <returns>Returns a <strong>boolean</strong> stating if the notification has been marked as read or not.</returns>
        public async Task<CommonResponse<bool>> MarkAsReadAsync(Guid notificationGuid)
        {
            var path = $"/{CONTROLLER_NAME}/MarkAsRead?notificationGuid={notificationGuid}";
            // Marking as read is a POST with the Guid in the query string; it changes what the
            // unread calls and counts return.
            var responseWithObject = await restClient.PostAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
