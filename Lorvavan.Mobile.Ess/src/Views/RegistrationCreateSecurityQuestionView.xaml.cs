/*
 * Registration page for creating a security question; it hands appearing and disappearing to its
 * XAML-bound view model and blocks both ways back.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegistrationCreateSecurityQuestionView : ContentPage, IEssUserPage
    {
        #region Private Properties

        private readonly RegistrationCreateSecurityQuestionViewModel viewModel;

        #endregion

        #region ctor

        public RegistrationCreateSecurityQuestionView()
        {
            InitializeComponent();

            // This is null when the XAML binding context is another type, and the null-conditional
            // calls below then do nothing.
            viewModel = BindingContext as RegistrationCreateSecurityQuestionViewModel;

            NavigationPage.SetHasBackButton(this, false);
        }

        #endregion

        #region View Override Methods

        protected override void OnAppearing()
        {
            // Loading starts each time the page appears and is not awaited.
            viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so this page does not
            // navigate back.
            return true;
        }
        #endregion
    }
}
