/*
 * Shows a profile settings page that takes its view model from the page's binding context. The
 * page runs the model's loaded command when it appears and its unloaded command when it leaves. It
 * shows a navigation bar with no back button and ignores the hardware back button.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Bcl.Xamarin.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModifyProfileSettingsView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly ModifyProfileSettingsViewModel viewModel;

        public ModifyProfileSettingsView()
        {
            InitializeComponent();
            // This must follow InitializeComponent so that any BindingContext set in the XAML is
            // in place; the as cast leaves viewModel null for any other type, which is why the
            // lifecycle overrides use null-conditional calls.
            viewModel = BindingContext as ModifyProfileSettingsViewModel;
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            // The returned task is not awaited, so OnAppearing returns before loading finishes.
            viewModel?.LoadedCommand?.ExecuteAsync();
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the system back button never
            // leaves this page.
            return true;
        }

        private ModifyProfileSettingsView ModifyProfileSettingsViewRoot;

        /// <summary>
        /// Creates template content by calling back into the owning page, so root must be set
        /// before LoadDataTemplate runs; parentValues is not read here.
        /// </summary>
        private sealed class PermissionStatusTemplateLoader
        {
            internal object[] parentValues;
            internal ModifyProfileSettingsView root;

            internal object LoadDataTemplate() => root.CreatePermissionStatusView();
        }
    }
}
