/*
 * Handles the last screen of the forgot-password flow. Its single Continue command asks the
 * activation-state business logic whether the app is activated. If it is, the command navigates to
 * the login-credentials view model; otherwise it navigates to the activation login view model.
 * Both destinations receive parameters with UseAutomaticLogin set to false, and the view model
 * keeps no state beyond its two injected services.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ForgotPasswordSuccessViewModel : ViewModelBase
    {
        private readonly Backend.BusinessLogic.IActivationStateBusinessLogic activationStateBusinessLogic;
        private readonly Bcl.Xamarin.Mvvm.Navigation.INavigationService navigationService;

        public RelayCommand ContinueCommand { get; private set; }

        public ForgotPasswordSuccessViewModel(Backend.BusinessLogic.IActivationStateBusinessLogic asbl,
                                              Bcl.Xamarin.Mvvm.Navigation.INavigationService ns)
        {
            this.activationStateBusinessLogic = asbl;
            this.navigationService = ns;

            this.ContinueCommand = new RelayCommand(this.ContinueExecuted);
        }

        private void ContinueExecuted()
        {
            // Activation is checked on every Continue press rather than once in the constructor,
            // so the destination reflects the state at the moment of the tap.
            var isAppActivated = this.activationStateBusinessLogic.CheckIsAppActivated();
            if (isAppActivated)
                this.navigationService.NavigateTo(nameof(LoginCredentialsViewModel),
                                                  new ViewModelParameters.LoginCredentialsViewModelParameters
                                                  {
                                                      UseAutomaticLogin = false
                                                  });
            else
                this.navigationService.NavigateTo(nameof(ActivationLoginViewModel),
                                                  new ViewModelParameters.ActivationLoginViewModelParameters
                                                  {
                                                      UseAutomaticLogin = false
                                                  });
        }
    }
}
