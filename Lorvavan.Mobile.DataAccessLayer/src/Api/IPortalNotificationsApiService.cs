/*
 * Declares portal notification calls: paged lists of all notifications or only unread ones, one
 * notification by Guid, and marking one as read. Three further calls take no parameters and return
 * an unread flag, an unread count and a total count.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IPortalNotificationsApiService
    {
        Task<CommonResponse<List<PortalNotification>>> GetNotificationsAsync(
            int pageIndex,
            int pageSize);

        Task<CommonResponse<List<PortalNotification>>> GetUnreadNotificationsAsync(
            int pageIndex,
            int pageSize);

        Task<CommonResponse<PortalNotification>> GetNotificationAsync(
            Guid notificationGuid);

        Task<CommonResponse<bool>> CheckHasUnreadNotificationsAsync();

        /// <summary>
        /// Both counts are returned as long rather than int.
        /// </summary>
        Task<CommonResponse<long>> GetUnreadNotificationCountAsync();

        Task<CommonResponse<long>> GetTotalNotificationCountAsync();

        Task<CommonResponse<bool>> MarkAsReadAsync(
            Guid notificationGuid);
    }
}
