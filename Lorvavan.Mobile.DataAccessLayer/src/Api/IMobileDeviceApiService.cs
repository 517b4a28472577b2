/*
 * Declares device calls: activating or updating a MobileDevice under a given name, reading a
 * device or its name by identifier, fetching image bytes by path, and updating the notification
 * token for a device and user pair. Each lookup has two overloads with the same response type, one
 * taking the identifier as a Guid and one as a string.
 */
using System;
using System.Threading.Tasks;

using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Models.Api;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IMobileDeviceApiService
    {
        Task<CommonResponse<MobileDevice>> ActivateDeviceAsync(
            string deviceName,
            MobileDevice device);

        Task<byte[]> GetImageAsync(
            string path);

        Task<CommonResponse<string>> GetDeviceNameByMobileDeviceAsync(
            Guid mobileDeviceGuid);

        Task<CommonResponse<string>> GetDeviceNameByMobileDeviceAsync(
            string mobileDeviceGuid);

        Task<CommonResponse<MobileDevice>> GetMobileDeviceAsync(
            Guid mobileDeviceGuid);

        Task<CommonResponse<MobileDevice>> GetMobileDeviceAsync(
            string mobileDeviceGuid);

        Task<CommonResponse<MobileDevice>> UpdateDeviceAsync(
            string deviceName,
            MobileDevice device);

        Task<CommonResponse<bool>> UpdateNotificationTokenAsync(
            Guid deviceGuid,
            Guid userGuid,
            string notificationToken);
    }
}
