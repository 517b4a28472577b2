/*
 * Backs a paged list of the user's time entries. The base class drives paging through
 * PopulateCollectionAsync, which fetches one batch per page index for the division GUID that
 * LoadedExecuted reads from user preferences. Selecting an item or adding a new one both navigate
 * to the details view model. The add case passes Guid.Empty, which that view model treats as a
 * fresh entry with nothing to fetch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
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
    public class MyTimeEntriesIndexViewModel : IndexViewModelBase<MyTimeEntry>
    {
        private readonly IUserPreferencesReaderService userPreferencesReaderService;
        private readonly IMyTimeEntriesApiService myTimeEntriesApiService;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        /// <summary>
        /// Starts as Guid.Empty and is replaced only in LoadedExecuted, so any page fetched before
        /// that runs is requested with the empty value.
        /// </summary>
        private Guid divisionGuid;

        public RelayCommand AddNewTimeEntryCommand { get; private set; }

        public MyTimeEntriesIndexViewModel(
            IAppCenterAnalyticsLogger acal,
            IUserPreferencesReaderService uprs,
            IMyTimeEntriesApiService mteas,
            INavigationService ns,
            IDialogService ds,
            ILogger l)
            : base(acal, l)
        {
            userPreferencesReaderService = uprs;
            myTimeEntriesApiService = mteas;
            navigationService = ns;
            dialogService = ds;

            InitializeVariables();

            AddNewTimeEntryCommand = new RelayCommand(AddNewTimeEntryExecuted);
        }

        protected override void InitializeVariables()
        {
            logger.LogEmptyTrace();

            divisionGuid = Guid.Empty;
        }

        protected override async Task<List<MyTimeEntry>> PopulateCollectionAsync(int pageIndex)
        {
            logger.LogEmptyTrace();

            // Each call asks for one batch of ITEMS_BATCH_SIZE entries at the given page index,
            // scoped to the stored division.
            var response = await myTimeEntriesApiService.GetAsync(divisionGuid, pageIndex, ITEMS_BATCH_SIZE);

            // On failure the server's messages are shown and an empty list is returned instead of
            // throwing, so the caller receives no items for this page.
            if (!response.IsSuccess())
            {
                var errorMessage = response.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);

                return new List<MyTimeEntry>();
            }

            return response.Payload;
        }

        protected override void LoadedExecuted()
        {
            logger.LogEmptyTrace();

            divisionGuid = userPreferencesReaderService.GetDivisionGuid();
        }

        protected override void ViewItemExecuted(Guid timeEntryGuid)
        {
            logger.LogTrace(timeEntryGuid.ToString());

            navigationService.NavigateTo(nameof(MyTimeEntryDetailsViewModel), timeEntryGuid);
        }

        private void AddNewTimeEntryExecuted()
        {
            logger.LogEmptyTrace();

            // Guid.Empty selects the details view's new-entry path, which skips the details fetch
            // and starts from a blank entry.
            navigationService.NavigateTo(nameof(MyTimeEntryDetailsViewModel), Guid.Empty);
        }
    }
}
