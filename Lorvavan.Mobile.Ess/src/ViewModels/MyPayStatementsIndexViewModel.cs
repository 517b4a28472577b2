/*
 * Supplies pay statement data and item navigation to a generic paged index view model.
 * PopulateCollectionAsync fetches the page at a given index, ITEMS_BATCH_SIZE statements at a
 * time. ViewItemExecuted opens the details view model with the chosen statement's Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using System.Security;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class MyPayStatementsIndexViewModel : IndexViewModelBase<PayStatement>
    {
        private readonly IPayStatementsApiService payStatementsApiService;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;

        public MyPayStatementsIndexViewModel(IAppCenterAnalyticsLogger acal,
            IPayStatementsApiService psas, INavigationService ns, IDialogService ds, ILogger l)
            : base(acal, l)
        {
            payStatementsApiService = psas;
            navigationService = ns;
            dialogService = ds;

            InitializeVariables();
        }

        /// <summary>
        /// Sealed, so the method called from the constructor cannot be overridden further. It only
        /// logs a trace, because this view model keeps no per-visit state.
        /// </summary>
        protected sealed override void InitializeVariables()
        {
            logger.LogEmptyTrace();
        }

        protected override async Task<List<PayStatement>> PopulateCollectionAsync(int pageIndex)
        {
            logger.LogTrace($"{nameof(pageIndex)}: {pageIndex:N0}");

            CommonResponse<List<PayStatement>> payStatementsResponse
                = await payStatementsApiService.GetStatementsAsync(pageIndex, ITEMS_BATCH_SIZE);

            // A failed response shows the server's error text and yields an empty list, so the
            // caller gets no items for that page instead of an exception.
            if (!payStatementsResponse.IsSuccess())
            {
                string errorMessage = payStatementsResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
                return new List<PayStatement>();
            }

            return payStatementsResponse.Payload;
        }

        protected override void ViewItemExecuted(Guid payStatementGuid)
        {
            logger.LogTrace($"{nameof(payStatementGuid)}: {payStatementGuid}");
            // The Guid is passed as the navigation parameter, under the details view model's name
            // as the key.
            navigationService.NavigateTo(nameof(MyPayStatementDetailsViewModel), payStatementGuid);
        }
    }
}
