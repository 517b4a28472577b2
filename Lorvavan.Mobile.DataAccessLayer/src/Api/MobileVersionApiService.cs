/*
 * Checks a client version with the MobileVersion controller through a GET that carries the version
 * in the query string; the Version overload formats its argument and hands the text to the string
 * overload.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public class MobileVersionApiService : IMobileVersionApiService
    {
        private const string CONTROLLER_NAME = "MobileVersion";

        private readonly ILorvavanRestClient restClient;

        public MobileVersionApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        public Task<CommonResponse<bool>> CheckVersionAsync(Version version)
        {
            // For example, new Version(2, 3, 1) formats as "2.3.1", the same text a caller of the
            // string overload would pass.
            var versionString = version.ToString();

            return CheckVersionAsync(versionString);
        }

        public async Task<CommonResponse<bool>> CheckVersionAsync(string version)
        {
            var path = $"/{CONTROLLER_NAME}/CheckVersion?version={version}";

            var responseWithObject = await restClient.GetAsync(path);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
