/*
 * Supplies pages of shift offers for the division saved in the user's preferences and opens the
 * admin detail view for a chosen offer. It fills two hooks of the index base class.
 * PopulateCollectionAsync asks the API for one page by index, using the inherited
 * ITEMS_BATCH_SIZE, and turns a failed response into an error dialog plus an empty page.
 * ViewItemExecuted navigates by view model name with the offer's guid as the parameter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class AdminShiftOffersIndexViewModel : IndexViewModelBase<ShiftOffer>
    {
        private readonly IAdminShiftOffersApiService adminShiftOffersApiService;
        private readonly IUserPreferencesReaderService userPreferencesReaderService;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;

        public AdminShiftOffersIndexViewModel(IAppCenterAnalyticsLogger acal, IAdminShiftOffersApiService asoas, IUserPreferencesReaderService uprs, INavigationService ns, IDialogService ds, ILogger l)
            : base(acal, l)
        {
            adminShiftOffersApiService = asoas;
            userPreferencesReaderService = uprs;
            navigationService = ns;
            dialogService = ds;

            InitializeVariables();
        }

        protected override void InitializeVariables()
        {
            logger.LogEmptyTrace();
        }

        /// <summary>
        /// Returns one page of offers for pageIndex, with the page size taken from
        /// ITEMS_BATCH_SIZE.
        /// </summary>
        protected override async Task<List<ShiftOffer>> PopulateCollectionAsync(int pageIndex)
        {
            logger.LogEmptyTrace();

            // The division is read again on every call, so a changed preference applies from the
            // next page fetched.
            var divisionGuid = userPreferencesReaderService.GetDivisionGuid();

            var response = await adminShiftOffersApiService.GetWithCascadingLocationInfoAsync(divisionGuid, pageIndex, ITEMS_BATCH_SIZE);

            // On failure the user sees the server's error text, and the method still returns a
            // non-null empty list instead of throwing.
            if (!response.IsSuccess())
            {
                var errorMessage = response.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);
                return new List<ShiftOffer>();
            }

            // On success the payload is handed back unchanged.
            return response.Payload;
        }

        protected override void ViewItemExecuted(Guid shiftOfferGuid)
        {
            logger.LogEmptyTrace();

            // The offer guid is passed as the navigation parameter for the details view model to
            // load.
            navigationService.NavigateTo(nameof(AdminShiftOfferDetailsViewModel), shiftOfferGuid);
        }
    }
}
