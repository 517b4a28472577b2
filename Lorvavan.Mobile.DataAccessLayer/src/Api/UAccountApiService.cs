using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the UAccount controller; only LogOff is exposed.
    /// </summary>
    public class UAccountApiService : IUAccountApiService
    {
        private const string CONTROLLER_NAME = "UAccount";
        private readonly ILorvavanRestClient restClient;

        public UAccountApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the UAccount endpoint LogOff Action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a <strong>boolean</strong> if the user was successfully logged off.</returns>
        public async Task<CommonResponse<bool>> LogOffAsync()
        {
            var url = $"/UAccount/LogOff";
            // LogOff is sent as a GET, not a POST, so the server's route for it must accept GET.
            var responseWithObject = await restClient.GetAsync(url);
            return responseWithObject.ConvertFromObject<bool>();
        }
    }
}
