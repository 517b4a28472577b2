/*
 * Backs a screen with two commands. Loading records an analytics event. Viewing the app fetches a
 * store link from the retriever, logs it as an analytics event and hands it to the URL opener.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class OldVersionViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAppStoreLinkRetriever appStoreLinkRetriever;
        private readonly IUrlOpener urlOpener;
        private readonly ILogger logger;

        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand ViewAppCommand { get; private set; }

        public OldVersionViewModel(
            IAppCenterAnalyticsLogger acal,
            IAppStoreLinkRetriever aslr,
            IUrlOpener uo,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            appStoreLinkRetriever = aslr;
            urlOpener = uo;
            logger = l;

            LoadedCommand = new RelayCommand(LoadedExecuted);
            ViewAppCommand = new RelayCommand(ViewAppExecuted);
        }

        private void LoadedExecuted()
        {
            // Loading only records an analytics event and, unlike ViewAppExecuted, writes no trace
            // log.
            appCenterAnalyticsLogger.LogEmptyEventAsync();
        }

        private void ViewAppExecuted()
        {
            logger.LogEmptyTrace();

            var link = appStoreLinkRetriever.GetStoreLink();

            // The link is logged before opening, so the event call has already been made even if
            // opening the URL then fails.
            appCenterAnalyticsLogger.LogEventAsync($"URL: {link}");

            urlOpener.OpenUrl(link);
        }
    }
}
