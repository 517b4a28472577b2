using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    /// <summary>
    /// Wrapper for the PurchasedModules controller, which lists the modules licensed for the
    /// caller.
    /// </summary>
    public class PurchasedModulesApiService : IPurchasedModulesApiService
    {
        private const string CONTROLLER_NAME = "PurchasedModules";
        private readonly ILorvavanRestClient restClient;

        public PurchasedModulesApiService(ILorvavanRestClient rc)
        {
            restClient = rc;
        }

        /// <summary>
        /// Uses the PurchasedModules endpoint Get action and returns a <see cref="CommonResponse{T}"/>.
        /// </summary>
        /// <returns>Returns a List of Strings containing a list of purchased modules.</returns>
        public async Task<CommonResponse<List<string>>> GetAsync()
        {
            // The controller name is written literally here rather than taken from
            // CONTROLLER_NAME.
            var url = $"/PurchasedModules/Get";
            var responseWithObject = await restClient.GetAsync(url);
            // Module names arrive as plain strings, so callers compare them against whatever names
            // the server returns.
            return responseWithObject.ConvertFromObject<List<string>>();
        }
    }
}
