/*
 * Decides whether startup must show an error view before anything else. It first checks
 * connectivity and then sends the app version to the mobile version API. Offline leads to the
 * error view with NoInternetConnection, and a failed version call leads to the error view with
 * ApiDown. A version below the minimum leads to the old-version view. A null result means none of
 * these conditions holds.
 */
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.App;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Networking;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public class InitialErrorViewRetriever : IInitialErrorViewRetriever
    {
        private readonly IAppInformationRetriever _appInformationRetriever;
        private readonly IInternetConnectionTester _internetConnectionTester;
        private readonly ILogger _logger;
        private readonly IMobileVersionApiService _mobileVersionApiService;

        public InitialErrorViewRetriever(IAppInformationRetriever appInformationRetriever,
            IInternetConnectionTester internetConnectionTester, ILogger logger,
            IMobileVersionApiService mobileVersionApiService)
        {
            _appInformationRetriever = appInformationRetriever;
            _internetConnectionTester = internetConnectionTester;
            _logger = logger;
            _mobileVersionApiService = mobileVersionApiService;
        }

        public async Task<NavigationRequest> GetInitialErrorViewAsync()
        {
            _logger.LogEmptyTrace();

            bool hasInternetAccess = _internetConnectionTester.CheckHasInternetAccess();

            // Connectivity is checked first so the API call is never made offline, and offline is
            // reported as NoInternetConnection, not ApiDown.
            if (!hasInternetAccess)
                return new NavigationRequest
                    ("ErrorViewModel", ApiConnectionState.NoInternetConnection);

            // The installed app's version is the value the API judges against its minimum.
            var appVersion = _appInformationRetriever.GetVersion();
            Lorvavan.Common.Api.Transport.Responses.CommonResponse<bool> mobileVersionResponse
                = await _mobileVersionApiService.CheckVersionAsync(appVersion);

            // Any unsuccessful response is reported as ApiDown, even though connectivity has just
            // been confirmed. Payload is only read after success.
            if (!mobileVersionResponse.IsSuccess())
                return new NavigationRequest
                    ("ErrorViewModel", ApiConnectionState.ApiDown);

            // Payload true means the installed version meets the minimum, so false sends the user
            // to the old-version view.
            bool isMinimumVersionMet = mobileVersionResponse.Payload;

            if (!isMinimumVersionMet)
                return new NavigationRequest
                    ("OldVersionViewModel");

            // Null is the only return meaning startup may continue; every other path returns a
            // request for a blocking view.
            return null;
        }
    }
}
