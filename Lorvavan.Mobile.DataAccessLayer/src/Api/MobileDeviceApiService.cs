/*
 * Reads and writes mobile device records on the server through the injected rest client,
 * converting each reply into a typed CommonResponse. Device objects go out in the POST body as
 * JSON produced by the injected mapper, with the device name in the query string. Lookups by
 * device take either a Guid or its string form, and the Guid overloads just format the value and
 * delegate. Image bytes are fetched separately and returned unwrapped.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Mappers;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class MobileDeviceApiService : IMobileDeviceApiService
    {
        /// <summary>
        /// Only the notification token URL uses this constant; the other routes in this class spell
        /// out the same controller text directly, so changing it here alone moves just that one
        /// route.
        /// </summary>
        private const string CONTROLLER_NAME = "MobileDeviceMobile";

        private readonly ILorvavanRestClient restClient;

        private readonly IJsonMapper<MobileDevice> mobileDeviceMapper;

        public MobileDeviceApiService(ILorvavanRestClient rc, IJsonMapper<MobileDevice> mdm)
        {
            restClient = rc;
            mobileDeviceMapper = mdm;
        }

        public async Task<CommonResponse<MobileDevice>> ActivateDeviceAsync(string deviceName, MobileDevice device)
        {
            string queryString = $"/MobileDeviceMobile/ActiveDeviceWithName?deviceName={deviceName}";

            string deviceJson = mobileDeviceMapper.Serialize(device);
            var responseWithObject = await restClient.PostAsync(queryString, deviceJson);
            CommonResponse<MobileDevice> response = responseWithObject.ConvertFromObject<MobileDevice>();

            return response;
        }

        /// <summary>
        /// The Guid is turned into its default hyphenated string and handed to the string overload,
        /// so both overloads send the same URL.
        /// </summary>
        public Task<CommonResponse<string>> GetDeviceNameByMobileDeviceAsync(Guid mobileDeviceGuid)
        {
            return GetDeviceNameByMobileDeviceAsync(mobileDeviceGuid.ToString());
        }

        public async Task<CommonResponse<string>> GetDeviceNameByMobileDeviceAsync(string mobileDeviceGuid)
        {
            string queryString = $"/MobileDeviceMobile/GetDeviceNameByMobileDevice?mobileDeviceGlobalID={mobileDeviceGuid}";

            var responseWithObject = await restClient.GetAsync(queryString);
            CommonResponse<string> response = responseWithObject.ConvertFromObject<string>();
            
            return response;
        }

        /// <summary>
        /// The path is used exactly as given, with no controller prefix, and the bytes come back as
        /// a raw array rather than inside a CommonResponse.
        /// </summary>
        public async Task<Byte[]> GetImageAsync(string path)
        {
            Byte[] data = await restClient.GetByteArrayAsync(path);

            return data;
        }

        public Task<CommonResponse<MobileDevice>> GetMobileDeviceAsync(Guid mobileDeviceGuid)
        {
            return GetMobileDeviceAsync(mobileDeviceGuid.ToString());
        }

        public async Task<CommonResponse<MobileDevice>> GetMobileDeviceAsync(string mobileDeviceGuid)
        {
            string queryString = $"/MobileDeviceMobile/GetMobileDevice?mobileDeviceGlobalId={mobileDeviceGuid}";

            var responseWithObject = await restClient.GetAsync(queryString);
            CommonResponse<MobileDevice> response = responseWithObject.ConvertFromObject<MobileDevice>();

            return response;
        }

        public async Task<CommonResponse<MobileDevice>> UpdateDeviceAsync(string deviceName, MobileDevice device)
        {
            string queryString = $"/MobileDeviceMobile/UpdateDeviceWithName?deviceName={deviceName}";
            string deviceJson = mobileDeviceMapper.Serialize(device);
            var responseWithObject = await restClient.PostAsync(queryString, deviceJson);
            CommonResponse<MobileDevice> response = responseWithObject.ConvertFromObject<MobileDevice>();

            return response;
        }

        public async Task<CommonResponse<bool>> UpdateNotificationTokenAsync(Guid deviceGuid, Guid userGuid, string notificationToken)
        {
            // All three values go in the query string and the POST has no body; the reply's
            // payload is a bool.
            string queryString = $"/{CONTROLLER_NAME}/UpdateNotificationToken?deviceGuid={deviceGuid}&userGuid={userGuid}&notificationToken={notificationToken}";
            var responseWithObject = await restClient.PostAsync(queryString);
            CommonResponse<bool> response = responseWithObject.ConvertFromObject<bool>();

            return response;
        }
    }
}
