/*
 * Registration code page that blocks back navigation, runs the view model's load and unload
 * commands on appearing and disappearing, and focuses the code entry shortly after appearing.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationCodeView : ContentPage, IEssUserPage
    {
        private readonly RegistrationCodeViewModel viewModel;
        
        // CONSTRUCTORS

        public RegistrationCodeView()
        {
            InitializeComponent();
            // Read after InitializeComponent so the XAML-set BindingContext exists; stays null if
            // it is another type.
            viewModel = BindingContext as RegistrationCodeViewModel;
            NavigationPage.SetHasBackButton(this, false);
        }

        // PRIVATE FUNCTIONS

        private async void FocusCodeEntry()
        {
            // OnAppearing does not await this, so focus is requested about 100 ms later.
            await Task.Delay(100);
            CodeEntry.Focus();
        }
        
        // OVERRIDE HANDLERS

        protected override void OnAppearing()
        {
            // Not awaited, so focusing starts before loading finishes.
            viewModel?.LoadedCommand?.ExecuteAsync();
            FocusCodeEntry();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        /// <summary>
        /// Returning true consumes the hardware back press.
        /// </summary>
        protected override bool OnBackButtonPressed()
            => true;
    }
}
