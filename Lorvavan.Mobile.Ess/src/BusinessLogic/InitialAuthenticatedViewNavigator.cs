/*
 * Navigates to the first view shown after sign-in. It asks the retriever for the target and falls
 * back to the home view if the retriever returns null. If that navigation throws, it reports the
 * exception with the page key and parameter to the error logger and navigates to the home view
 * instead.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.ViewModels;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class InitialAuthenticatedViewNavigator : IInitialAuthenticatedViewNavigator
	{
		private readonly IAppCenterErrorLogger appCenterErrorLogger;
		private readonly IInitialAuthenticatedViewRetriever initialAuthenticatedViewRetriever;
		private readonly ILogger logger;
		private readonly INavigationService navigationService;

		public InitialAuthenticatedViewNavigator(IAppCenterErrorLogger acel, IInitialAuthenticatedViewRetriever iavr,
			ILogger l, INavigationService ns)
		{
			appCenterErrorLogger = acel;
			initialAuthenticatedViewRetriever = iavr;
			logger = l;
			navigationService = ns;
		}

		public void NavigateToInitialView()
		{
			logger.LogEmptyTrace();

			NavigationRequest initialView = initialAuthenticatedViewRetriever.GetInitialView();

			if (initialView is null)
			{
				initialView = new NavigationRequest(nameof(HomeViewModel));
			}

			try
			{
				logger.LogDebug($"Next view: {initialView.PageKey}, Parameter: {initialView.Parameter?.ToString() ?? "NULL"}");
				navigationService.NavigateTo(initialView.PageKey, initialView.Parameter);
			}
			catch (Exception ex)
			{
				// The parameter is recorded as text, with "NULL" standing for a missing value, so
				// the report shows which target failed.
				Dictionary<string, string> data = new Dictionary<string, string>
				{
					{"PageKey", initialView?.PageKey ?? "NULL"},
					{"PageParameter", initialView?.Parameter?.ToString() ?? "NULL"}
				};
				appCenterErrorLogger.LogError(ex, data);

				// This fallback call is outside the try block, so an exception thrown here
				// propagates to the caller.
				navigationService.NavigateTo(nameof(HomeViewModel));
			}
		}
	}
}
