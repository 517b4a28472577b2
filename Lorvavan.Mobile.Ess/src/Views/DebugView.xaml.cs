/*
 * Debug page that takes its view model from the binding context set up in XAML, then runs its load
 * command on appearing and its unload command on disappearing.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebugView : AuthenticatedContentPage, IEssUserPage
    {
        private DebugViewModel viewModel;

        public DebugView()
        {
            InitializeComponent();

            // Must follow InitializeComponent; otherwise a null viewModel silently skips both
            // commands.
            viewModel = BindingContext as DebugViewModel;
        }

        protected override void OnAppearing()
        {
            viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
