/*
 * Builds the home screen. On LoadedCommand it reads the stored User, fetches purchased modules
 * from the API, records them in the purchased-modules retriever, and requires the "Mobile Self
 * Service" module before building any menus. Menu items from the drawer populator are split by
 * IsAdminItem into user and admin lists, and each list then has its alert statuses updated. Any
 * failure in this chain shows an error dialog and returns, leaving both lists as they were, which
 * is empty after construction. NavigateCommand navigates using the simple name of a given Type and
 * turns navigation exceptions into a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Retrievers;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Mobile;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class HomeViewModel : ViewModelBase
    {
        private readonly IPurchasedModulesApiService purchasedModulesApiService;
        private readonly IPurchasedModulesRetriever purchasedModulesRetriever;
        private readonly ILorvavanPreferencesService<User> userPreferencesService;
        private readonly Backend.BusinessLogic.INavigationDrawerPopulator navigationDrawerPopulator;
        private readonly INavigationMenuItemAlertStatusUpdater navigationMenuItemAlertStatusUpdater;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        private User user;
        /// <summary>
        /// Both lists start as new empty lists rather than null and are replaced as a whole by
        /// LoadedExecuted.
        /// </summary>
        private List<NavigationMenuItem> userNavigationMenuItems;
        private List<NavigationMenuItem> adminNavigationMenuItems;

        public User User
        {
            get => user;
            set => Set(nameof(User), ref user, value);
        }
        public List<NavigationMenuItem> UserNavigationMenuItems
        {
            get => userNavigationMenuItems;
            set => Set(nameof(UserNavigationMenuItems), ref userNavigationMenuItems, value);
        }
        public List<NavigationMenuItem> AdminNavigationMenuItems
        {
            get => adminNavigationMenuItems;
            set => Set(nameof(AdminNavigationMenuItems), ref adminNavigationMenuItems, value);
        }

        public AsyncCommand LoadedCommand { get; private set; }
        public RelayCommand<Type> NavigateCommand { get; private set; }

        public HomeViewModel(IPurchasedModulesApiService pmas,
                             IPurchasedModulesRetriever pmr,
                             ILorvavanPreferencesService<User> ups,
                             Backend.BusinessLogic.INavigationDrawerPopulator ndp,
                             INavigationMenuItemAlertStatusUpdater nmiasu,
                             INavigationService ns,
                             IDialogService ds,
                             ILogger l)
        {
            this.purchasedModulesApiService = pmas;
            this.purchasedModulesRetriever = pmr;
            this.userPreferencesService = ups;
            this.navigationDrawerPopulator = ndp;
            this.navigationMenuItemAlertStatusUpdater = nmiasu;
            this.navigationService = ns;
            this.dialogService = ds;
            this.logger = l;

            this.InitializeVariables();

            this.LoadedCommand = new AsyncCommand(this.LoadedExecuted);
            this.NavigateCommand = new RelayCommand<Type>(this.NavigateExecuted);
        }

        private void InitializeVariables()
        {
            // User stays null until LoadedExecuted reads it from preferences.
            this.User = null;
            this.UserNavigationMenuItems = new List<NavigationMenuItem>();
            this.AdminNavigationMenuItems = new List<NavigationMenuItem>();
        }

        private async Task LoadedExecuted()
        {
            this.logger.LogEmptyTrace();

            // User is assigned before the API call, so it is available even when the module fetch
            // or the module check fails afterwards.
            this.User = this.userPreferencesService.Get();

            var purchasedModulesResponse = await this.purchasedModulesApiService.GetAsync();
            // On failure the response's error messages are shown, and the retriever and menus are
            // left untouched.
            if (!purchasedModulesResponse.IsSuccess())
            {
                var errorMessage = purchasedModulesResponse.GetErrorMessages();
                await this.dialogService.ShowMessage(errorMessage, StringResources.Generic_Error, StringResources.Generic_Ok);

                return;
            }

            var purchasedModules = purchasedModulesResponse.Payload;
            // Must run before the check on the next line, because CheckHasPurchasedModule answers
            // from what the retriever was given here.
            this.purchasedModulesRetriever.SetPurchasedModules(purchasedModules);

            // The module is looked up by this literal name. If it is absent, the user sees the
            // not-purchased message and no menu items are built.
            var hasMobileAccessPurchasedModule = this.purchasedModulesRetriever.CheckHasPurchasedModule("Mobile Self Service");
            if (!hasMobileAccessPurchasedModule)
            {
                await this.dialogService.ShowMessage(StringResources.Generic_NotPurchasedMobileSelfService, StringResources.Generic_Error, StringResources.Generic_Ok);

                return;
            }

            var menuItems = this.navigationDrawerPopulator.GetAuthenticatedNavigationMenuItems();

            // The two predicates are complementary, so every item lands in exactly one list. For
            // example, five items with two flagged IsAdminItem give three user items and two admin
            // items. Assigning through the properties raises PropertyChanged for each list.
            this.UserNavigationMenuItems = menuItems.Where(nmi => !nmi.IsAdminItem).ToList();
            this.AdminNavigationMenuItems = menuItems.Where(nmi => nmi.IsAdminItem).ToList();

            // Alert statuses are updated on the newly assigned lists, so these calls must come
            // after the split.
            this.navigationMenuItemAlertStatusUpdater.UpdateAlertStatuses(this.UserNavigationMenuItems);
            this.navigationMenuItemAlertStatusUpdater.UpdateAlertStatuses(this.AdminNavigationMenuItems);
        }

        /// <summary>
        /// The navigation key is the type's Name, so typeof(HomeViewModel) becomes "HomeViewModel",
        /// the same form as the nameof keys used by the other view models.
        /// </summary>
        private void NavigateExecuted(Type destinationType)
        {
            this.logger.LogTrace(destinationType.Name);

            try
            {
                this.navigationService.NavigateTo(destinationType.Name);
            }
            catch (Exception exception)
            {
                this.logger.LogError(exception);
                this.dialogService.ShowMessage($"Error navigating to {destinationType.Name}.", StringResources.Generic_Error, StringResources.Generic_Ok);
            }
        }
    }
}
