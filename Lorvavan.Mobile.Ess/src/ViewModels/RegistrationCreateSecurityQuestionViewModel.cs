/*
 * Handles the registration step where the user picks a security question and types an answer. On
 * load, the question list is fetched from the API under a loading overlay and exposed through
 * SecurityQuestions. Next is enabled only when both a question and an answer are non-empty.
 * Running Next writes both into the saved registration progress and navigates to the
 * terms-and-conditions view.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class RegistrationCreateSecurityQuestionViewModel : RegistrationViewModelBase
    {
        private List<string> securityQuestions;
        private string selectedSecurityQuestion;
        private string securityAnswer;

        #region Properties

        /// <summary>
        /// The whole list is replaced rather than edited in place, so the setter's change
        /// notification is what tells the view about new questions.
        /// </summary>
        public List<string> SecurityQuestions
        {
            get => securityQuestions;
            set => Set(ref securityQuestions, value);
        }

        public string SelectedSecurityQuestion
        {
            get => selectedSecurityQuestion;
            set
            {
                // Only a real change re-checks NextCommand, because the selection is one of its
                // two conditions.
                var hasSelectedSecurityQuestionChanged = Set(ref selectedSecurityQuestion, value);

                if (hasSelectedSecurityQuestionChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
            }
        }

        public string SecurityAnswer
        {
            get => securityAnswer;
            set
            {
                // The typed answer is the other condition for NextCommand, so each change
                // re-checks it.
                var hasSecurityAnswerChanged = Set(ref securityAnswer, value);

                if (hasSecurityAnswerChanged)
                    _commandCanExecuteEventRaiser?.RaiseCanExecuteChanged(NextCommand);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// An AsyncCommand is used because loading awaits the security-question request.
        /// </summary>
        public AsyncCommand LoadedCommand { get; private set; }

        public RelayCommand NextCommand { get; private set; }

        #endregion

        #region Constructors

        public RegistrationCreateSecurityQuestionViewModel(
            IAppCenterAnalyticsLogger appCenterAnalyticsLogger,
            ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser,
            IDialogService dialogService,
            IInitialUnauthenticatedViewRetriever initialUnauthenticatedViewRetriever,
            ILifecycleEventBlocker lifecycleEventBlocker,
            ILogger logger,
            INavigationService navigationService,
            IUserRegistrationApiService userRegistrationApiService,
            ILorvavanPreferencesService<RegistrationProgress> registrationProgressPreferencesService)
            : base(
                appCenterAnalyticsLogger,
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

            NextCommand = new RelayCommand(
                execute: NextExecuted,
                canExecute: NextCanExecute);
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty list and empty strings mean NextCanExecute starts false until a question is
        /// chosen and an answer typed.
        /// </summary>
        protected override void InitializeVariables()
        {
            SecurityQuestions = new List<string>();
            SelectedSecurityQuestion = string.Empty;
            SecurityAnswer = string.Empty;
        }

        #region Commands methods

        /// <summary>
        /// Skips everything when the blocker reports this view's loading event as blocked.
        /// Otherwise it logs, blocks lifecycle events and fetches the questions.
        /// </summary>
        private async Task LoadedExecuted()
        {
            var isLoadingEventBlocked = _lifecycleEventBlocker.CheckIsLoadingEventBlocked("RegistrationCreateSecurityQuestionViewModel");
            if (isLoadingEventBlocked) return;

            _logger.LogEmptyTrace();
            _appCenterAnalyticsLogger.LogEmptyEventAsync();
            BlockAllLifecycleEvents();

            // Assigned inside the background task and read only after ShowLoading returns.
            CommonResponse<List<string>> securityQuestionsResponse = null;
            await _dialogService.ShowLoading(
                StringResources.Generic_Loading,
                Task.Run(async () =>
                {
                    securityQuestionsResponse = await _userRegistrationApiService.GetSecurityQuestionsAsync();
                }));

            // On failure, the server error is shown and the list stays as initialized, which is
            // empty.
            if (!securityQuestionsResponse.IsSuccess())
            {
                var errorMessage = securityQuestionsResponse.GetErrorMessages();
                await _dialogService.ShowMessage(
                    errorMessage,
                    StringResources.Generic_ServerError,
                    StringResources.Generic_Ok);

                return;
            }

            // Replacing the list through the property raises the change notification that
            // refreshes the bound picker.
            SecurityQuestions = securityQuestionsResponse.Payload;
        }

        /// <summary>
        /// IsNullOrEmpty treats whitespace as content. For example, a chosen question with answer
        /// "" gives false, while a chosen question with answer " " gives true.
        /// </summary>
        private bool NextCanExecute()
        {
            return !string.IsNullOrEmpty(SelectedSecurityQuestion) && !string.IsNullOrEmpty(SecurityAnswer);
        }

        /// <summary>
        /// Saves the question and the answer exactly as entered, with no trimming, then persists
        /// the progress before navigating.
        /// </summary>
        private void NextExecuted()
        {
            _logger.LogEmptyTrace();

            var registrationProgress = _registrationProgressPreferencesService.Get();
            registrationProgress.SelectedSecurityQuestion = SelectedSecurityQuestion;
            registrationProgress.SelectedSecurityQuestionAnswer = SecurityAnswer;
            
            _registrationProgressPreferencesService.Set(registrationProgress);

            GoToNextView("RegistrationTermsAndConditionsViewModel");
        }

        #endregion

        #endregion
    }
}
