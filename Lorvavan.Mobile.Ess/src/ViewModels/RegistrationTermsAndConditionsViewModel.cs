/*
 * Shows the terms and conditions text and records the user's acceptance before moving on to the
 * finalize view. LoadedExecuted fetches the text from the registration API while a loading dialog
 * is shown, and it reports a failed fetch in a message dialog. IsAccepted drives NextCommand
 * through the base class's can-execute raiser. NextExecuted writes the acceptance into the stored
 * RegistrationProgress before navigating.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class RegistrationTermsAndConditionsViewModel : RegistrationViewModelBase
	{
		#region Private Fields

		private bool isAccepted;
		private string termsAndConditionsText;

		#endregion

		#region Public Properties

		/// <summary>
		/// Starts false, so Next is disabled until the user accepts.
		/// </summary>
		public bool IsAccepted
		{
			get => isAccepted;
			set
			{
				var hasBeenSet = Set(nameof(IsAccepted), ref isAccepted, value);

				if (hasBeenSet)
				{
					// raise the can be executed flag for the next command
					_commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
				}
			}
		}

		public string TermsAndConditionsText
		{
			get => termsAndConditionsText;
			set => Set(nameof(TermsAndConditionsText), ref termsAndConditionsText, value);
		}

		public AsyncCommand LoadedCommand { get; private set; }
		public RelayCommand NextCommand { get; private set; }

		#endregion

		#region Constructors

		public RegistrationTermsAndConditionsViewModel(IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
			ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
			IDialogService dialogService,
			IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
			ILifecycleEventBlocker lifecycleEventBlocker,
			ILogger logger,
			INavigationService navigationService,
			IUserRegistrationApiService userRegistrationApiService,
			ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
			: base(appCenterAnalyticsLogger,
				commandCanExecuteEventRaiser,
				dialogService,
				initialUnauthenticatedViewRetriever,
				lifecycleEventBlocker,
				logger,
				navigationService,
				userRegistrationApiService,
				registrationProgressPreferencesService)
		{
			InitializeVariables();

			LoadedCommand = new AsyncCommand(LoadedExecuted);
			NextCommand = new RelayCommand(NextExecuted, NextCanExecute);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Called from the constructor; resets acceptance to false and the text to empty.
		/// </summary>
		protected override void InitializeVariables()
		{
			IsAccepted = false;
			TermsAndConditionsText = string.Empty;
		}

		#endregion

		#region Private Methods

		private async Task LoadedExecuted()
		{
			// Returns early while this view's loading event is blocked, which skips the fetch.
			var isLoadingEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(RegistrationTermsAndConditionsViewModel));

			if (isLoadingEventBlocked)
				return;

			_logger.LogEmptyTrace();
			_appCenterAnalyticsLogger.LogEmptyEventAsync();

			BlockAllLifecycleEvents();

			// Assigned inside the task handed to ShowLoading and read only after that await
			// completes.
			CommonResponse<string> pdfTextResponse = null;

			// The fetch runs on a pool thread through Task.Run, and ShowLoading receives that
			// task.
			await _dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
				{
					pdfTextResponse = await _userRegistrationApiService.GetTermsAndConditionsTextAsync();
				}
			));

			// On failure the text stays empty and the error messages are shown under a
			// server-error title. IsAccepted is left unchanged, so Next still depends only on
			// acceptance.
			if (!pdfTextResponse.IsSuccess())
			{
				var errorMessage = pdfTextResponse.GetErrorMessages();
				await _dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok, null);
				return;
			}

			TermsAndConditionsText = pdfTextResponse.Payload;
		}

		private bool NextCanExecute()
		{
			// Next is enabled as soon as the terms are accepted, whether or not the text has
			// loaded.
			return IsAccepted;
		}

		private void NextExecuted()
		{
			_logger.LogEmptyTrace();

			// Save the current entries to Preferences
			var registrationProgress = _registrationProgressPreferencesService.Get();
			// The stored progress is read, changed and written back whole, so the earlier answers
			// in it are kept.
			registrationProgress.IsTermsAndConditionsAccepted = this.IsAccepted;
			_registrationProgressPreferencesService.Set(registrationProgress);

			// Leads to the finalize view, which reads this stored progress when it loads.
			GoToNextView(nameof(RegistrationFinalizeViewModel));
		}

		#endregion
	}
}
