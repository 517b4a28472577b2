/*
 * Signs the user out by awaiting the account API's log-off call and only then clearing the REST
 * client's cookies. There is no exception handling, so a failing log-off propagates to the caller
 * and the cookies are left in place.
 */
using System.Threading.Tasks;

using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class SignOutHandler : ISignOutHandler
    {
        readonly IUAccountApiService accountApiService;
        readonly ILorvavanRestClient restClient;
        readonly ILogger logger;


        public SignOutHandler(IUAccountApiService uaas,
                              ILorvavanRestClient rc,
                              ILogger            l)
        {
            this.accountApiService = uaas;
            this.restClient        = rc;
            this.logger            = l;
        }


        public async Task SignUserOutAsync()
        {
            logger.LogEmptyTrace();

            // Sign user out on server
            await this.accountApiService.LogOffAsync();

            // Clear remote authentication cookies
            this.restClient.ClearCookies();
        }
    }
}
