/*
 * Turns a logo view into a hidden entry point to the debug screen. OnDebugAreaTapped counts taps,
 * and the first tap of a window starts a Device timer. When the timer fires, OnTapTimerElapsed
 * clears the count and flag and returns false, so it fires only once. Example: ten taps must land
 * within the three seconds that follow the first one. At the threshold, the handler resets the
 * count and asks for a passcode unless that prompt is turned off. It navigates to DebugViewModel
 * only on a match.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LorvavanMobileLogo : ContentView
    {
        private readonly ILogger logger;
        private readonly IDialogService dialogService;
        private readonly INavigationService navigationService;

        private int tapCount;
        private bool isTimerSet;

        public LorvavanMobileLogo()
        {
            InitializeComponent();

            logger = IocAdapter.Get<ILogger>();
            dialogService = IocAdapter.Get<IDialogService>();
            navigationService = IocAdapter.Get<INavigationService>();
        }

        private async Task<string> DisplayDebugPinPromptAsync()
        {
            var isPasscodeRequired = DebugMenuAuthentication.IS_PASSCODE_REQUIRED;
            if (!isPasscodeRequired)
            {
                dialogService.ShowShortTimedToast("Skipping passcode prompt");
                return DebugMenuAuthentication.DEBUG_MENU_PASSCODE;
            }

            return await dialogService.ShowNumericPinPrompt("Enter Passcode:");
        }

        private async void OnDebugAreaTapped(object sender, EventArgs e)
        {
            tapCount++;
            logger.LogDebug($"Tap count: {tapCount}");

            if (tapCount >= DebugMenuAuthentication.NUM_TAPS_REQUIRED)
            {
                tapCount = 0;

                var pin = await DisplayDebugPinPromptAsync();
                // A non-matching entry returns before the timer check, so no new timer starts on
                // that tap.
                if (pin != DebugMenuAuthentication.DEBUG_MENU_PASSCODE) return;

                logger.LogDebug("Displaying DebugView");
                navigationService.NavigateTo("DebugViewModel");
            }

            if (isTimerSet) return;

            isTimerSet = true;
            Device.StartTimer(DebugMenuAuthentication.TAP_COUNTER_REFRESH_TIME_LIMIT, OnTapTimerElapsed);
        }

        private bool OnTapTimerElapsed()
        {
            logger.LogDebug("Resetting tap variables");

            isTimerSet = false;
            tapCount = 0;

            return false;
        }
    }
}
