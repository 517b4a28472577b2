/*
 * Shows the registration steps and sends the user on to verification or back to the activation
 * login. LoadedExecuted blocks the startup, sleep and resume steps as well as this view's own
 * loading and unloading events. Both Cancel and Next leave through GoToNextView, which lifts the
 * loading and unloading blocks before navigating, so UnloadedExecuted then releases the app-wide
 * steps.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.ViewModelParameters;

namespace Lorvavan.Mobile.Ess.ViewModels
{
	public class RegistrationStepsViewModel : ViewModelBase
	{
		#region Private Fields

		private readonly IAppCenterAnalyticsLogger _appCenterAnalyticsLogger;
		private readonly ILifecycleEventBlocker _lifecycleEventBlocker;
		private readonly ILogger _logger;
		private readonly INavigationService _navigationService;

		#endregion

		#region Public Properties

		public RelayCommand CancelCommand { get; private set; }
		public RelayCommand LoadedCommand { get; private set; }
		public RelayCommand NextCommand { get; private set; }
		public RelayCommand UnloadedCommand { get; private set; }

		#endregion

		#region Constructors

		public RegistrationStepsViewModel(IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
			ILifecycleEventBlocker lifecycleEventBlocker,
			ILogger logger,
			INavigationService navigationService)
		{
			_appCenterAnalyticsLogger = appCenterAnalyticsLogger;
			_lifecycleEventBlocker = lifecycleEventBlocker;
			_logger = logger;
			_navigationService = navigationService;

			CancelCommand = new RelayCommand(CancelExecuted);
			LoadedCommand = new RelayCommand(LoadedExecuted);
			NextCommand = new RelayCommand(NextExecuted);
			UnloadedCommand = new RelayCommand(UnloadedExecuted);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Navigates with a null parameter.
		/// </summary>
		private void GoToNextView(string pageKey)
		{
			GoToNextView(pageKey, null);
		}

		private void GoToNextView(string pageKey, object parameter)
		{
			// Without lifting the unloading block here, UnloadedExecuted would return early, and
			// startup, sleep and resume steps would stay blocked after leaving.
			_lifecycleEventBlocker.UnblockLoadingEvent(nameof(RegistrationStepsViewModel));
			_lifecycleEventBlocker.UnblockUnloadingEvent(nameof(RegistrationStepsViewModel));
			_navigationService.NavigateTo(pageKey, parameter);
		}

		private void CancelExecuted()
		{
			_logger.LogEmptyTrace();
			_appCenterAnalyticsLogger.LogEmptyEventAsync();
			// Cancel goes back to the activation login view with that view's default parameters.
			GoToNextView(nameof(ActivationLoginViewModel), ActivationLoginViewModelParameters.GetDefaultValues());
		}

		private void LoadedExecuted()
		{
			// A repeated Loaded while this view's block stands is ignored, so the blocks are taken
			// once per visit.
			var isLoadingEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked(nameof(RegistrationStepsViewModel));

			if (isLoadingEventBlocked)
				return;

			_logger.LogEmptyTrace();
			_appCenterAnalyticsLogger.LogEmptyEventAsync();
			_lifecycleEventBlocker.BlockStartupSteps();
			_lifecycleEventBlocker.BlockSleepSteps();
			_lifecycleEventBlocker.BlockResumeSteps();
			_lifecycleEventBlocker.BlockLoadingEvent(nameof(RegistrationStepsViewModel));
			_lifecycleEventBlocker.BlockUnloadingEvent(nameof(RegistrationStepsViewModel));
		}

		private void NextExecuted()
		{
			_logger.LogEmptyTrace();
			_appCenterAnalyticsLogger.LogEmptyEventAsync();
			// Next passes no parameter to the verification view.
			GoToNextView(nameof(RegistrationVerificationViewModel));
		}

		private void UnloadedExecuted()
		{
			// Guarded the same way as loading; GoToNextView lifts this block before either
			// navigation.
			var isUnloadingEventBlocked = _lifecycleEventBlocker.CheckIsUnloadingEventBlocked(nameof(RegistrationStepsViewModel));

			if (isUnloadingEventBlocked)
				return;

			_logger.LogEmptyTrace();

			_lifecycleEventBlocker.UnblockStartupSteps();
			_lifecycleEventBlocker.UnblockSleepSteps();
			_lifecycleEventBlocker.UnblockResumeSteps();
			_lifecycleEventBlocker.UnblockLoadingEvent(nameof(RegistrationStepsViewModel));
			// Repeats what GoToNextView already did on the navigation paths, so unloading ends
			// unblocked on every path through here.
			_lifecycleEventBlocker.UnblockUnloadingEvent(nameof(RegistrationStepsViewModel));
		}

		#endregion
	}
}
