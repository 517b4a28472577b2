/*
 * Completes a self-service registration from the answers saved earlier in the flow and shows the
 * outcome. When the view loads, the stored RegistrationProgress selects one of two finalize calls,
 * one for a new user and one for an existing portal user. Each branch ends in
 * OnRegistrationFailure or OnRegistrationSuccessAsync, which set the state and the next-steps text
 * and then clear the stored progress. FinalizationState gates NextCommand, and NextExecuted picks
 * the following unauthenticated view from whether the state is Success. The lifecycle blocks taken
 * on load are released on unload, which also resets the bound values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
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
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class RegistrationFinalizeViewModel : ViewModelBase
	{
		#region Private Fields

		private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
		private readonly IAppCenterErrorLogger _appCenterErrorLogger;
		private readonly IDialogService _dialogService;
		private readonly IInitialUnauthenticatedViewRetriever _initialUnauthenticatedViewRetriever;
		private readonly ILifecycleEventBlocker _lifecycleEventBlocker;
		private readonly ILogger _logger;
		private readonly INavigationRequestRepository _navigationRequestRepository;
		private readonly INavigationService _navigationService;
		private readonly IUserPreferencesWriterService _userPreferencesWriterService;
		private readonly IUserRegistrationApiService _userRegistrationApiService;
		/// <summary>
		/// Holds the registration answers between the wizard views; this view reads them once per
		/// load and removes them after either outcome.
		/// </summary>
		private readonly ILorvavanPreferencesService<RegistrationProgress> _registrationProgressPreferencesService;

		/// <summary>
		/// Starts as Finalizing, becomes Failed or Success once per load, and goes back to
		/// Finalizing on unload.
		/// </summary>
		private UserRegistrationFinalizationState userRegistrationFinalizationState;
		private string errorMessage;
		private string nextStepsText;

		#endregion

		#region Public Properties

		public UserRegistrationFinalizationState FinalizationState
		{
			get => userRegistrationFinalizationState;
			set
			{
				// Only a real change re-evaluates Next, so Next becomes enabled exactly when the
				// state leaves Finalizing.
				var hasBeenSet = Set(nameof(FinalizationState), ref userRegistrationFinalizationState, value);

				if (hasBeenSet)
				{
					NextCommand?.RaiseCanExecuteChanged();
				}
			}
		}

		public string ErrorMessage
		{
			get => errorMessage;
			set => Set(nameof(ErrorMessage), ref errorMessage, value);
		}

		public string NextStepsText
		{
			get => nextStepsText;
			set => Set(nameof(NextStepsText), ref nextStepsText, value);
		}

		public AsyncCommand LoadedCommand { get; set; }
		public AsyncCommand NextCommand { get; set; }
		public RelayCommand UnloadedCommand { get; set; }

		#endregion

		#region Constructors

		public RegistrationFinalizeViewModel(IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
			IAppCenterErrorLogger appCenterErrorLogger,
			IDialogService dialogService,
			IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
			ILifecycleEventBlocker lifecycleEventBlocker,
			ILogger logger,
			INavigationRequestRepository navigationRequestRepository,
			INavigationService navigationService,
			IUserPreferencesWriterService userPreferencesWriterService,
			IUserRegistrationApiService userRegistrationApiService,
			ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
		{
			_appCenterAnalyticsLogger = appCenterAnalyticsLogger;
			_appCenterErrorLogger = appCenterErrorLogger;
			_dialogService = dialogService;
			_initialUnauthenticatedViewRetriever = initialUnauthenticatedViewRetriever;
			_lifecycleEventBlocker = lifecycleEventBlocker;
			_logger = logger;
			_navigationRequestRepository = navigationRequestRepository;
			_navigationService = navigationService;
			_userPreferencesWriterService = userPreferencesWriterService;
			_userRegistrationApiService = userRegistrationApiService;
			_registrationProgressPreferencesService = registrationProgressPreferencesService;

			InitializeVariables();

			LoadedCommand = new AsyncCommand(LoadedExecuted);
			NextCommand = new AsyncCommand(NextExecuted, NextCanExecute);
			UnloadedCommand = new RelayCommand(UnloadedExecuted);
		}

		#endregion

		#region Private Methods

		private void InitializeVariables()
		{
			// Finalizing keeps Next disabled until a finalize call has produced a success or an
			// error.
			FinalizationState = UserRegistrationFinalizationState.Finalizing;
			ErrorMessage = string.Empty;
			NextStepsText = string.Empty;
		}

		private async Task LoadedExecuted()
		{
			// The check and the block below both use this view's name as the key, so a repeated
			// Loaded before unload returns here and the finalize call is made once per visit.
			var isLoadingEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(RegistrationFinalizeViewModel));

			if (isLoadingEventBlocked)
				return;

			_logger.LogEmptyTrace();
			_appCenterAnalyticsLogger.LogEmptyEventAsync();
			_lifecycleEventBlocker.BlockLoadingEvent(nameof(RegistrationFinalizeViewModel));
			// Resume, sleep and startup steps stay blocked while the finalize call runs and until
			// UnloadedExecuted releases them.
			_lifecycleEventBlocker.BlockResumeSteps();
			_lifecycleEventBlocker.BlockSleepSteps();
			_lifecycleEventBlocker.BlockStartupSteps();
			_lifecycleEventBlocker.BlockUnloadingEvent(nameof(RegistrationFinalizeViewModel));

			var registrationProgress = _registrationProgressPreferencesService.Get();

			// IsExistingPortalUser chooses the API: a new user also sends the chosen security
			// question and its answer, while an existing user sends only the registration guid and
			// the password.
			if (!registrationProgress.IsExistingPortalUser)
			{
				var newUserRegistrationResponse = await _userRegistrationApiService.FinalizeNewUserRegistrationAsync(registrationProgress.SelfServiceRegistrationGuid,
					registrationProgress.Password,
					registrationProgress.SelectedSecurityQuestion,
					registrationProgress.SelectedSecurityQuestionAnswer);

				if (!newUserRegistrationResponse.IsSuccess())
				{
					// For a new user the response payload itself is passed on as the error text.
					OnRegistrationFailure(registrationProgress.IsExistingPortalUser, newUserRegistrationResponse.Payload, newUserRegistrationResponse.Exception);
					return;
				}
			}
			else
			{
				var existingUserRegistrationResponse =
					await _userRegistrationApiService.FinalizeExistingUserRegistrationAsync(registrationProgress.SelfServiceRegistrationGuid,
						registrationProgress.Password);

				// For an existing user, a response that reports success but whose payload is false
				// still counts as a failure.
				if (!existingUserRegistrationResponse.IsSuccess() || existingUserRegistrationResponse.Payload == false)
				{
					// The first message is taken as the error text; a failed response without
					// messages falls back to the exception text, if any.
					var errorMessage = existingUserRegistrationResponse.Messages?.FirstOrDefault()
						?? existingUserRegistrationResponse.Exception?.Message
						?? string.Empty;
					OnRegistrationFailure(registrationProgress.IsExistingPortalUser, errorMessage, existingUserRegistrationResponse.Exception);
					return;
				}
			}

			// Reached only when the chosen call succeeded, because both failure branches return
			// earlier.
			await OnRegistrationSuccessAsync(registrationProgress.IsExistingPortalUser, registrationProgress);
		}

		/// <summary>
		/// Records the failure in the trace log, the error log and an analytics event, all with the
		/// same two properties. It then puts the view into Failed, with the error text and a
		/// next-steps text chosen by the kind of user.
		/// </summary>
		private void OnRegistrationFailure(bool isExistingUser, string errorMessage, Exception ex)
		{
			_logger.LogTrace($"errorMessage: \"{errorMessage}\"");

			var loggingProperties = new Dictionary<string, string>
			{
				{ nameof(isExistingUser), isExistingUser.ToString() },
				{ nameof(errorMessage), errorMessage },
			};

			_appCenterErrorLogger.LogError(ex, loggingProperties);
			_appCenterAnalyticsLogger.LogEventAsync("Registration Failure", loggingProperties);

			FinalizationState = UserRegistrationFinalizationState.Failed;
			ErrorMessage = errorMessage;
			NextStepsText = isExistingUser
				? StringResources.RegistrationFinalizeView_ExistingUserFailedNextStepsText
				: StringResources.RegistrationFinalizeView_NewUserFailedNextStepsText;

			// The stored progress is cleared on failure too, so these answers are not reused by a
			// later attempt.
			_registrationProgressPreferencesService.Remove();
		}

		/// <summary>
		/// Stores the email address as the login name and stores the password, then sets the
		/// success next-steps text for the kind of user.
		/// </summary>
		private async Task OnRegistrationSuccessAsync(bool isExistingUser, RegistrationProgress registrationProgress)
		{
			// Setting Success here enables NextCommand through the property setter.
			FinalizationState = UserRegistrationFinalizationState.Success;

			_userPreferencesWriterService.SetLoginName(registrationProgress.EmailAddress);
			await _userPreferencesWriterService.SetPasswordAsync(registrationProgress.Password);

			NextStepsText = isExistingUser
				? StringResources.RegistrationFinalizeView_ExistingUserSuccessNextStepsText
				: StringResources.RegistrationFinalizeView_NewUserSuccessNextStepsText;

			// When IsAppActivated is set, a request for the profile settings view is saved under
			// the key PendingAuthenticatedNavigationRequest; this view does not read it back.
			if (registrationProgress.IsAppActivated)
			{
				var navigationRequest = new NavigationRequest(nameof(ModifyProfileSettingsViewModel));
				_navigationRequestRepository.SetNavigationRequest("PendingAuthenticatedNavigationRequest", navigationRequest);
			}

			// Removed only after the login name and password have been read from it.
			_registrationProgressPreferencesService.Remove();
		}

		private bool NextCanExecute()
		{
			// True for both Failed and Success, so Next works after either outcome.
			return FinalizationState != UserRegistrationFinalizationState.Finalizing;
		}

		private async Task NextExecuted()
		{
			_logger.LogEmptyTrace();

			// The unloading block taken in LoadedExecuted is lifted before navigating. Without
			// this, UnloadedExecuted would return early as the page leaves, and the lifecycle
			// steps would stay blocked.
			_lifecycleEventBlocker.UnblockUnloadingEvent(nameof(RegistrationFinalizeViewModel));

			var isRegistrationSuccessful = FinalizationState == UserRegistrationFinalizationState.Success;
			// The retriever is asked with true after Success and false after Failed; the page key
			// and parameter it returns drive the navigation.
			var initialNavigationRequest = await _initialUnauthenticatedViewRetriever.GetInitialViewAsync(isRegistrationSuccessful);

			_navigationService.NavigateTo(initialNavigationRequest.PageKey, initialNavigationRequest.Parameter);
		}

		private void UnloadedExecuted()
		{
			// Returns early while the unloading block from LoadedExecuted stands, which lasts
			// until NextExecuted lifts it.
			var isUnloadingEventBlocked = _lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(RegistrationFinalizeViewModel));

			if (isUnloadingEventBlocked)
				return;

			_logger.LogEmptyTrace();

			_lifecycleEventBlocker.UnblockLoadingEvent(nameof(RegistrationFinalizeViewModel));
			_lifecycleEventBlocker.UnblockResumeSteps();
			_lifecycleEventBlocker.UnblockSleepSteps();
			_lifecycleEventBlocker.UnblockStartupSteps();
			_lifecycleEventBlocker.UnblockUnloadingEvent(nameof(RegistrationFinalizeViewModel));

			// Resets to Finalizing so a later visit starts with Next disabled and no earlier
			// error shown.
			InitializeVariables();
		}

		#endregion
	}
}
