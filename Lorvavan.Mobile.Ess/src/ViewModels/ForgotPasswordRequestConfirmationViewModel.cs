/*
 * Shows the address a recovery email was sent to. LoadedCommand receives the address as a string
 * and binds it through EmailAddress, and UnloadedCommand clears it so the next visit does not show
 * the old address.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ForgotPasswordRequestConfirmationViewModel : ViewModelBase
    {
        private readonly ILogger logger;

        private string emailAddress;
        public string EmailAddress {
            get => emailAddress;
            set => Set(ref emailAddress, value);
        }
        public RelayCommand<string> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }

        public ForgotPasswordRequestConfirmationViewModel(ILogger l)
        {
            logger = l;

            InitializeVariables();

            LoadedCommand = new RelayCommand<string>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);

        }

        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            // Empty rather than null, so the bound text is blank until LoadedCommand runs.
            EmailAddress = string.Empty;
        }

        private void LoadedExecuted(string email)
        {
            // The full address is written to the trace log.
            logger.LogTrace($"Email: {email}");
            EmailAddress = email;
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();
            InitializeVariables();
        }
    }
}
