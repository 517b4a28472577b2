/*
 * A page base class that gives every derived page three bindable commands for the profile
 * settings, home and sign-out screens. The constructor resolves the navigation service and logger
 * from the IoC adapter and binds each command to a private handler. Each handler compares the
 * navigation service's current page key with the target view model's name. It returns early when
 * they match; otherwise it logs an empty trace and navigates using that same name as the page key.
 * Because resolution happens in the constructor, the container must already hold both services
 * before any derived page is created.
 */
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.Controls
{
    public class AuthenticatedContentPage : ContentPage
    {
        #region Constructors

        public AuthenticatedContentPage()
        {
            // Both services are fetched before the commands are built, so a command can never run
            // against an unset field.
            this.navigationService = IocAdapter.Get<INavigationService>();
            this.logger = IocAdapter.Get<ILogger>();

            // Commands are stored through their bindable properties, so markup bindings to these
            // names see the instances created here.
            this.NavigateToProfileSettingsCommand = new RelayCommand(this.NavigateToProfileSettingsExecuted);
            this.NavigateToHomeCommand = new RelayCommand(this.NavigateToHomeExecuted);
            this.NavigateToSignOutCommand = new RelayCommand(this.NavigateToSignOutExecuted);
        }

        #endregion Constructors

        #region Commands

        /// <summary>
        /// The default is null and the constructor replaces it; a later binding or setter can
        /// overwrite the command with another one.
        /// </summary>
        public static readonly BindableProperty NavigateToProfileSettingsCommandProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(NavigateToProfileSettingsCommand))
            .SetDeclaringType(typeof(AuthenticatedContentPage))
            .SetReturnType(typeof(RelayCommand))
            .SetDefaultValue(default(RelayCommand))
            .Create();

        public RelayCommand NavigateToProfileSettingsCommand
        {
            get => (RelayCommand)this.GetValue(NavigateToProfileSettingsCommandProperty);
            set => this.SetValue(NavigateToProfileSettingsCommandProperty, value);
        }

        public static readonly BindableProperty NavigateToHomeCommandProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(NavigateToHomeCommand))
            .SetDeclaringType(typeof(AuthenticatedContentPage))
            .SetReturnType(typeof(RelayCommand))
            .SetDefaultValue(default(RelayCommand))
            .Create();

        public RelayCommand NavigateToHomeCommand
        {
            get => (RelayCommand)this.GetValue(NavigateToHomeCommandProperty);
            set => this.SetValue(NavigateToHomeCommandProperty, value);
        }

        public static readonly BindableProperty NavigateToSignOutCommandProperty = new BindablePropertyBuilder()
            .SetPropertyName(nameof(NavigateToSignOutCommand))
            .SetDeclaringType(typeof(AuthenticatedContentPage))
            .SetReturnType(typeof(RelayCommand))
            .SetDefaultValue(default(RelayCommand))
            .Create();

        public RelayCommand NavigateToSignOutCommand
        {
            get => (RelayCommand)this.GetValue(NavigateToSignOutCommandProperty);
            set => this.SetValue(NavigateToSignOutCommandProperty, value);
        }

        #endregion Commands

        #region Private layer

        /// <summary>
        /// Set only in the constructor and shared by all three handlers.
        /// </summary>
        private readonly INavigationService navigationService;
        private readonly ILogger logger;

        private void NavigateToProfileSettingsExecuted()
        {
            // Guards against stacking the same screen twice: if the current key is already
            // "ModifyProfileSettingsViewModel", nothing is logged and no navigation happens.
            if (this.navigationService.CurrentPageKey == nameof(ViewModels.ModifyProfileSettingsViewModel)) return;

            this.logger.LogEmptyTrace();
            this.navigationService.NavigateTo(nameof(ViewModels.ModifyProfileSettingsViewModel));
        }

        private void NavigateToHomeExecuted()
        {
            // Same guard for the home screen, keyed by the view model's name.
            if (this.navigationService.CurrentPageKey == nameof(ViewModels.HomeViewModel)) return;

            this.logger.LogEmptyTrace();
            this.navigationService.NavigateTo(nameof(ViewModels.HomeViewModel));
        }

        private void NavigateToSignOutExecuted()
        {
            // Same guard for the sign-out screen.
            if (this.navigationService.CurrentPageKey == nameof(ViewModels.SignOutViewModel)) return;

            this.logger.LogEmptyTrace();
            this.navigationService.NavigateTo(nameof(ViewModels.SignOutViewModel));
        }

        #endregion Private layer
    }
}
