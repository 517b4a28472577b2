/*
 * Hosts a PIN entry page bound to its view model: appearing runs the model's loaded command and
 * then focuses the PIN field, and disappearing runs its unloaded command.
 */
using System.Threading.Tasks;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateTokenView : ContentPage, IEssUserPage
    {
        private readonly CreateTokenViewModel viewModel;

        public CreateTokenView()
        {
            InitializeComponent();
            // Null when the XAML sets a binding context of another type, which is why OnAppearing
            // calls through null-conditional operators.
            viewModel = BindingContext as CreateTokenViewModel;
        }

        private async void FocusPinEntry()
        {
            // Focus is requested 100 ms later; as async void, this returns at the delay and
            // OnAppearing does not wait for it.
            await Task.Delay(100);
            PinEntry.Focus();
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.Execute(null);
            FocusPinEntry();
        }

        protected override void OnDisappearing()
        {
            viewModel.UnloadedCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // GOAL: disable back button on Android device
            return true;
        }
    }
}
