/*
 * Exposes the token-creation view model under a separate type, for example so a different page or
 * navigation key can bind to it, while adding no fields, commands or overrides of its own. All of
 * its behaviour comes from CreateTokenViewModel.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;
using User = Lorvavan.Mobile.Models.Preferences.User;
using Lorvavan.Mobile.DataAccessLayer.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class ModifyTokenViewModel : CreateTokenViewModel
    {
        #region Constructors

        /// <summary>
        /// Forwards all twelve dependencies to the base constructor unchanged and in the same
        /// order; any change to the base parameter list must be mirrored here.
        /// </summary>
        public ModifyTokenViewModel
        (
            IAppCenterAnalyticsLogger acal, 
            ICommandCanExecuteEventRaiser cceer, 
            ILifecycleEventBlocker leb,
            IMobileAuthenticationTokenApiService matas,
            ILorvavanPreferencesService<User> ups, 
            IAsyncLorvavanPreferencesService<LorvavanToken> tps, 
            ILorvavanPreferencesService<Device> dps, 
            IPinValidator pv, 
            IInitialAuthenticatedViewNavigator iavn, 
            INavigationService ns, 
            IDialogService ds,
            ILogger l
        )
        : base(acal, cceer, leb, matas, ups, tps, dps, pv, iavn, ns, ds, l)
        {
        }

        #endregion
    }
}
