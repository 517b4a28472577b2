/*
 * Shows a password-recovery security question page whose view model is taken from the XAML-set
 * binding context. Each time the page appears, the stored recovery Guid goes to the view model's
 * load command and the answer entry is focused. Each time it disappears, the unload command runs.
 * Back navigation is blocked by hiding the back button and by consuming hardware back presses.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ForgotPasswordSecurityQuestionView : ContentPage, IEssUserPage
	{
        // Fields
        private readonly Guid userPasswordRecoveryGuid;
        private readonly ForgotPasswordSecurityQuestionViewModel viewModel;

        // Constructor
        public ForgotPasswordSecurityQuestionView()
            : this(Guid.Empty)
        {
        }

        public ForgotPasswordSecurityQuestionView(Guid uprg) 
        {
            // Set
            userPasswordRecoveryGuid = uprg;

            // Initialize
            InitializeComponent();

            // The cast yields null if the binding context has another type, making the later
            // command calls no-ops.
            viewModel = BindingContext as ForgotPasswordSecurityQuestionViewModel;

            // Set
            NavigationPage.SetHasBackButton(this, false);
        }

        // Methods
        private async void FocusAnswerEntry()
        {
            // Delay for a tick
            await Task.Delay(100);

            // Focus
            answerEntry.Focus();
        }

        /// <summary>
        /// Loading is not awaited, so focusing runs after its own 100 ms delay regardless of load
        /// progress.
        /// </summary>
        protected override void OnAppearing()
        {
            // Load
            viewModel?.LoadedCommand?.ExecuteAsync(userPasswordRecoveryGuid);

            // Focus answer entry
            FocusAnswerEntry();
        }

		protected override void OnDisappearing()
		{
            // Unload
            viewModel?.UnloadedCommand?.Execute();
		}

        /// <summary>
        /// Returning true marks the hardware back press as handled, so the page stays.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Block back navigation
            return true;
        }
    }
}
