/*
 * Signs the user out as soon as its view loads. It shows a busy flag and status text, awaits the
 * sign-out handler and, on success, navigates to the initial view. A failure is shown in the
 * status text, sent to the error logger and presented in an error dialog. IsBusy is cleared
 * whichever way the attempt ends, and unloading the view resets both the busy flag and the status
 * text.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class SignOutViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAppCenterErrorLogger appCenterErrorLogger;
        private readonly ISignOutHandler signOutHandler;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;

        /// <summary>
        /// Set to true for the length of the sign-out attempt, then cleared in the finally block.
        /// </summary>
        private bool isBusy;
        private string statusText;

        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(ref isBusy, value); }
        }

        public string StatusText
        {
            get { return statusText; }
            set { Set(ref statusText, value); }
        }

        public AsyncCommand LoadedCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public SignOutViewModel(IAppCenterAnalyticsLogger acal,
                                IAppCenterErrorLogger acel,
                                ISignOutHandler soh,
                                INavigationService ns,
                                IDialogService ds)
        {
            appCenterAnalyticsLogger = acal;
            appCenterErrorLogger = acel;
            signOutHandler = soh;
            navigationService = ns;
            dialogService = ds;

            InitializeVariables();

            // Sign-out starts from the Loaded event, not from a user action, so opening this view
            // is what signs the user out.
            LoadedCommand = new AsyncCommand(LoadedExecuted, null, null, false, false);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        private void InitializeVariables()
        {
            IsBusy = false;
            StatusText = string.Empty;
        }

        private async Task LoadedExecuted()
        {
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            IsBusy = true;

            try
            {
                StatusText = StringResources.SignOutView_SigningOutStatus;

                await signOutHandler.SignUserOutAsync();

                // Reached only when SignUserOutAsync completes without throwing.
                navigationService.NavigateTo(nameof(InitialViewModel));
            }
            catch (System.Exception ex)
            {
                // The status reads the localized failure text, a colon and the exception message.
                StatusText = $"{StringResources.SignOutView_SignOutFailed}: {ex.Message}";

                appCenterErrorLogger.LogError(ex);

                await dialogService.ShowError(ex, StringResources.SignOutView_SignOutFailed, StringResources.Generic_Ok, (System.Action)null);
            }
            finally
            {
                // Runs on both success and failure, so the busy state never outlives the attempt.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Clears the status text and busy flag so a later visit starts from a blank status.
        /// </summary>
        private void UnloadedExecuted()
        {
            InitializeVariables();
        }
    }
}
