/*
 * Drives a screen that shows one work schedule and records punches for it (punch in/out, meal
 * start/end, break start/end). On load it checks that location can be used, starts background
 * location polling, fetches the schedule by Guid and maps it into the observable Schedule that
 * every command predicate reads. Each punch command first runs an ordered list of catch-up actions
 * through HandlePendingPunchActions and then sends the requested action through HandlePunchAction,
 * which checks a cooldown, needs a location and shows a loading dialog. Each successful server
 * response replaces Schedule with the returned copy, and then the punch commands re-raise their
 * can-execute state so the buttons follow the new state. Unloading stops polling and resets
 * Schedule to an empty instance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.PunchActionLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Location;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    /// <summary>
    /// Every dependency arrives through the constructor. Schedule is the one piece of state shared
    /// by the command predicates, the punch handlers and the view binding, and it is replaced as a
    /// whole after each successful response.
    /// </summary>
    public class MyScheduleDetailsViewModel : ViewModelBase
    {
        private const int POLLING_LOOP_SLEEP_TIME = 60 * 1000;

        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IMySchedulesApiService mySchedulesApiService;
        private readonly IObservableMyScheduleMapper observableMyScheduleMapper;
        private readonly ISchedulePunchValidator schedulePunchValidator;
        private readonly ISchedulePunchActionCooldownValidator schedulePunchActionCooldownValidator;
        private readonly IMapLauncher mapLauncher;
        private readonly IDevicePreferencesReaderService devicePreferencesReader;
        private readonly IGeoLocator geoLocator;
        private readonly ILocalizedSchedulePunchResponseMapper schedulePunchResponseMapper;
        private readonly IPendingPunchActionService pendingPunchActionService;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;
        private readonly IShiftRemovalRequestService shiftRemovalRequestService;

        /// <summary>
        /// Read from device preferences in LoadedExecuted and sent with every punch and pending
        /// action. It keeps its default value until loading gets past the location capability
        /// checks.
        /// </summary>
        private Guid deviceGuid;
        private ObservableMySchedule schedule;
        /// <summary>
        /// Set from the ViewModelBase base class raises PropertyChanged, so the view rebinds
        /// whenever a server response assigns a new mapped schedule.
        /// </summary>
        public ObservableMySchedule Schedule
        {
            get => schedule;
            set => Set(ref schedule, value);
        }

        /// <summary>
        /// Takes the Guid of the schedule to fetch, which is passed to GetDetailsAsync.
        /// </summary>
        public AsyncCommand<Guid> LoadedCommand { get; private set; }
        public RelayCommand UnloadedCommand { get; private set; }
        public AsyncCommand OpenMapCommand { get; private set; }
        public AsyncCommand PunchInCommand { get; private set; }
        public AsyncCommand PunchOutCommand { get; private set; }
        public AsyncCommand MealStartCommand { get; private set; }
        public AsyncCommand MealEndCommand { get; private set; }
        public RelayCommand AddBreakCommand { get; private set; }
        public AsyncCommand<ObservableBreak> BreakStartCommand { get; private set; }
        public AsyncCommand<ObservableBreak> BreakEndCommand { get; private set; }
        public AsyncCommand DisplayRequestDetailsCommand { get; private set; }
        public RelayCommand CreateShiftRemovalRequestCommand { get; private set; }
        public RelayCommand CancelShiftRemovalRequestCommand { get; private set; }

        public MyScheduleDetailsViewModel(IAppCenterAnalyticsLogger acal,
                                          ICommandCanExecuteEventRaiser cceer,
                                          IMySchedulesApiService msas,
                                          IObservableMyScheduleMapper omsm,
                                          ISchedulePunchValidator spv,
                                          ISchedulePunchActionCooldownValidator spacv,
                                          IMapLauncher ml,
                                          IDevicePreferencesReaderService dpr,
                                          ILocalizedSchedulePunchResponseMapper sprm,
                                          IGeoLocator gl,
                                          IPendingPunchActionService ppas,
                                          INavigationService ns,
                                          IDialogService ds,
                                          ILogger l,
                                          IShiftRemovalRequestService srrs)
        {
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            mySchedulesApiService = msas;
            observableMyScheduleMapper = omsm;
            schedulePunchValidator = spv;
            schedulePunchActionCooldownValidator = spacv;
            mapLauncher = ml;
            devicePreferencesReader = dpr;
            geoLocator = gl;
            schedulePunchResponseMapper = sprm;
            pendingPunchActionService = ppas;
            navigationService = ns;
            dialogService = ds;
            logger = l;
            shiftRemovalRequestService = srrs;

            // Runs before the commands are built, so Schedule already holds an empty instance when
            // any predicate is first evaluated.
            InitializeVariables();

            LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
            OpenMapCommand = new AsyncCommand(OpenMapExecuted, OpenMapCanExecute);
            PunchInCommand = new AsyncCommand(PunchInExecuted, PunchInCanExecute);
            PunchOutCommand = new AsyncCommand(PunchOutExecuted, PunchOutCanExecute);
            MealStartCommand = new AsyncCommand(MealStartExecuted, MealStartCanExecute);
            MealEndCommand = new AsyncCommand(MealEndExecuted, MealEndCanExecute);
            AddBreakCommand = new RelayCommand(AddBreakExecuted, AddBreakCanExecute);
            BreakStartCommand = new AsyncCommand<ObservableBreak>(BreakStartExecuted, BreakStartCanExecute);
            BreakEndCommand = new AsyncCommand<ObservableBreak>(BreakEndExecuted, BreakEndCanExecute);
            DisplayRequestDetailsCommand = new AsyncCommand(DisplayRequestDetailsExecuted);
            CreateShiftRemovalRequestCommand = new RelayCommand(CreateShiftRemovalRequestExecuted);
            CancelShiftRemovalRequestCommand = new RelayCommand(CancelShiftRemovalRequestExecuted);
        }



        /// <summary>
        /// Also called from UnloadedExecuted, so the schedule from one visit is not shown on the
        /// next visit before that visit's fetch completes.
        /// </summary>
        private void InitializeVariables()
        {
            logger.LogEmptyTrace();
            Schedule = new ObservableMySchedule();
        }

        /// <summary>
        /// Re-evaluates the predicates of the seven punch-related commands after Schedule changes.
        /// OpenMapCommand is not in this list; LoadedExecuted raises it separately.
        /// </summary>
        private void RaisePunchActionsCanExecuteChanged()
        {
            logger.LogEmptyTrace();

            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(PunchInCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(PunchOutCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(MealStartCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(MealEndCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(AddBreakCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(BreakStartCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(BreakEndCommand);
        }

        /// <summary>
        /// Maps Schedule to the API model once and reads the last known location once, and every
        /// tuple shares both. The tuples run in the order given, and the method stops at the first
        /// one that returns false, so the caller skips its requested action. For example, PunchOut
        /// passes punch-in, meal-end and break-end: if punch-in is needed and fails, the meal-end
        /// check never runs. The local snapshot is not refreshed between tuples, so later checks
        /// see the state from before any earlier catch-up action succeeded.
        /// </summary>
        private async Task<bool> HandlePendingPunchActions(params PendingPunchActionTuple[] pendingPunchActionTupleCollection)
        {
            logger.LogEmptyTrace();

            var schedule = observableMyScheduleMapper.Map(Schedule);
            var location = await geoLocator.GetLastKnownLocationAsync();

            // With no location, nothing is sent. The GPS error dialog is shown, and false stops
            // the caller before its own punch.
            if (location is null)
            {
                await dialogService.ShowMessage(StringResources.Tlm_LocationNullDialogMessage,
                                                StringResources.Tlm_GpsError,
                                                StringResources.Generic_Ok,
                                                null);
                return false;
            }

            // An empty array skips the loop and returns true.
            foreach (var pendingPunchActionTuple in pendingPunchActionTupleCollection)
            {
                var result = await HandlePendingPunchAction(schedule, location, pendingPunchActionTuple);
                if (!result)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without calling the server when the tuple's predicate says the action is
        /// not needed, so steps that don't apply let the chain continue. Returns false on a null
        /// response or a failed one. After a success, Schedule becomes the server's updated
        /// schedule.
        /// </summary>
        private async Task<bool> HandlePendingPunchAction(MySchedule schedule, Location location, PendingPunchActionTuple pendingPunchActionTuple)
        {
            logger.LogEmptyTrace();
            // Logs an analytics event for each tuple that reaches this method, even when its
            // action turns out not to be needed.
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var isPendingActionRequiredFunc = pendingPunchActionTuple.IsPendingPunchActionRequiredFunc;
            var performPendingPunchTask = pendingPunchActionTuple.PendingPunchActionTask;

            // The predicate receives the API snapshot built in HandlePendingPunchActions, not the
            // observable Schedule.
            var isActionRequired = isPendingActionRequiredFunc(schedule);
            if (!isActionRequired)
                return true;

            // Both the snapshot and the single location read by the caller are passed on. The
            // tuple's closure adds deviceGuid.
            var pendingPunchActionResponse = await performPendingPunchTask(schedule, location);

            // A null response ends the chain with no dialog, unlike the failed-response case
            // below.
            if (pendingPunchActionResponse is null)
                return false;

            if (!pendingPunchActionResponse.IsSuccess())
            {
                // When the failure carries a payload, its status is mapped to localized text.
                // Otherwise the response's own error messages are shown.
                var message = pendingPunchActionResponse.Payload != null
                                  ? schedulePunchResponseMapper.Map(pendingPunchActionResponse.Payload.Status)
                                  : pendingPunchActionResponse.GetErrorMessages();

                await dialogService.ShowMessage(message,
                                                StringResources.SchedulePunchResponse_Title_PunchActionFailed,
                                                StringResources.Generic_Ok,
                                                null);
                // Predicates are re-raised even on failure, because earlier tuples in the same
                // chain may already have replaced Schedule.
                RaisePunchActionsCanExecuteChanged();
                return false;
            }

            // Replaces Schedule with the schedule the server returned. The snapshot used for later
            // tuples in the same chain does not change.
            Schedule = observableMyScheduleMapper.Map(pendingPunchActionResponse.Payload.MySchedule);
            RaisePunchActionsCanExecuteChanged();
            return true;
        }





        /// <summary>
        /// Checks run in this order: cooldown, then location, then the server call behind a loading
        /// dialog. Failures show a dialog and are not returned to the caller. The cooldown and
        /// missing-location paths return before predicates are re-raised, because Schedule has not
        /// changed on those paths.
        /// </summary>
        private async Task HandlePunchAction(Func<Location, Task<CommonResponse<MySchedulePunchActionResponse>>> punchActionFunc)
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // Assigned inside the Task.Run lambda below and read only after the loading dialog's
            // await finishes.
            CommonResponse<MySchedulePunchActionResponse> punchActionResponse = null;

            // The cooldown is checked against the current Schedule before any location lookup or
            // network call, so a rejected tap costs nothing but the dialog.
            if (!schedulePunchActionCooldownValidator.CheckHasCooldownTimePassed(Schedule))
            {
                await dialogService.ShowMessage(StringResources.MyScheduleDetailsView_CooldownAlertMessage,
                                                StringResources.SchedulePunchResponse_Title_PunchActionFailed,
                                                StringResources.Generic_Ok,
                                                null);
                return;
            }

            // A fresh last-known location is read here, separate from the one
            // HandlePendingPunchActions read for the catch-up steps.
            var location = await geoLocator.GetLastKnownLocationAsync();
            if (location is null)
            {
                await dialogService.ShowMessage(StringResources.Tlm_LocationNullDialogMessage,
                                                StringResources.Tlm_GpsError,
                                                StringResources.Generic_Ok,
                                                null);
                return;
            }

            // The call runs on a thread-pool task while the loading dialog is shown. The response
            // is read right after this await, so the code relies on ShowLoading completing only
            // after the passed task does.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                // punchActionFunc builds the request from the location obtained above. The
                // callers' lambdas read Schedule.GlobalIdentification at this point, after any
                // catch-up actions have replaced Schedule.
                punchActionResponse = await punchActionFunc(location);
            }));

            if (!punchActionResponse.IsSuccess())
            {
                var message = string.Empty;
                // A payload status is preferred over the generic error messages, as in
                // HandlePendingPunchAction.
                if (punchActionResponse.Payload != null)
                    message = schedulePunchResponseMapper.Map(punchActionResponse.Payload.Status);
                else
                    message = punchActionResponse.GetErrorMessages();

                await dialogService.ShowMessage(message,
                                                StringResources.SchedulePunchResponse_Title_PunchActionFailed,
                                                StringResources.Generic_Ok,
                                                null);
            }
            else
            {
                // On success the server's schedule replaces the local one, so the punch times
                // shown come from the server.
                Schedule = observableMyScheduleMapper.Map(punchActionResponse.Payload.MySchedule);
            }

            // Reached on both success and server failure, so button state always reflects the
            // latest Schedule after a call.
            RaisePunchActionsCanExecuteChanged();
        }


        #region Validators

        /// <summary>
        /// Enables the map only when all four address parts are non-empty. For example, a schedule
        /// with street, city and state but an empty ZipCode leaves the map button disabled.
        /// </summary>
        private bool OpenMapCanExecute()
        {
            // Schedule is set to a new instance at construction and on unload, so this guard
            // covers only a null mapped result.
            if (Schedule is null)
                return false;

            var isAddressInfoAvailable = !string.IsNullOrEmpty(Schedule.AddressLine1) &&
                                         !string.IsNullOrEmpty(Schedule.City) &&
                                         !string.IsNullOrEmpty(Schedule.State) &&
                                         !string.IsNullOrEmpty(Schedule.ZipCode);
            logger.LogTrace(isAddressInfoAvailable.ToString());

            return isAddressInfoAvailable;
        }

        /// <summary>
        /// This and the predicates below pass Schedule to the matching validator method and trace
        /// the result. Any rule about which punch is allowed lives in the validator, not here.
        /// </summary>
        private bool PunchInCanExecute()
        {
            var canPunchIn = schedulePunchValidator.CanPunchIn(Schedule);
            logger.LogTrace(canPunchIn.ToString());

            return canPunchIn;
        }

        private bool PunchOutCanExecute()
        {
            var canPunchOut = schedulePunchValidator.CanPunchOut(Schedule);
            logger.LogTrace(canPunchOut.ToString());

            return canPunchOut;
        }

        private bool MealStartCanExecute()
        {
            var canMealStart = schedulePunchValidator.CanStartMeal(Schedule);
            logger.LogTrace(canMealStart.ToString());

            return canMealStart;
        }

        private bool MealEndCanExecute()
        {
            var canMealEnd = schedulePunchValidator.CanEndMeal(Schedule);
            logger.LogTrace(canMealEnd.ToString());

            return canMealEnd;
        }

        private bool AddBreakCanExecute()
        {
            var canAddBreak = schedulePunchValidator.CanAddBreak(Schedule);
            logger.LogTrace(canAddBreak.ToString());

            return canAddBreak;
        }

        /// <summary>
        /// The two break predicates also receive the break row the command was bound to, so each
        /// row in Schedule.Breaks gets its own enabled state.
        /// </summary>
        private bool BreakStartCanExecute(ObservableBreak @break)
        {
            var canBreakStart = schedulePunchValidator.CanStartBreak(Schedule, @break);
            logger.LogTrace(canBreakStart.ToString());

            return canBreakStart;
        }

        private bool BreakEndCanExecute(ObservableBreak @break)
        {
            var canBreakEnd = schedulePunchValidator.CanEndBreak(Schedule, @break);
            logger.LogTrace(canBreakEnd.ToString());

            return canBreakEnd;
        }

        #endregion


        /// <summary>
        /// Each of the four unusable location states shows its own dialog, and the dialog callback
        /// navigates back. Each of those branches returns before polling starts or the schedule is
        /// fetched. Any other status continues to polling, reading the device Guid and fetching the
        /// schedule. If the fetch fails, a server error is shown and Schedule keeps the empty
        /// instance from InitializeVariables.
        /// </summary>
        private async Task LoadedExecuted(Guid scheduleGuid)
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var locationCapabilityStatus = await geoLocator.CheckLocationCapabilitiesAsync();
            // Records which capability status was detected before the branches below act on it.
            appCenterAnalyticsLogger.LogEventAsync("Location capability status determined", "locationCapabilityStatus", locationCapabilityStatus.ToString());

            if (locationCapabilityStatus == LocationCapabilityStatus.GpsDisabled)
            {
                await dialogService.ShowMessage(StringResources.Tlm_GpsNotEnabledErrorMessage,
                StringResources.Generic_PermissionError,
                StringResources.Generic_Ok,
                () => navigationService.GoBack());
                return;
            }
            else if (locationCapabilityStatus == LocationCapabilityStatus.NoGpsAntenna)
            {
                await dialogService.ShowMessage(StringResources.Tlm_GpsNotSupportedErrorMessage,
                StringResources.Generic_PermissionError,
                StringResources.Generic_Ok,
                () => navigationService.GoBack());
                return;
            }
            else if (locationCapabilityStatus == LocationCapabilityStatus.PermissionDenied)
            {
                await dialogService.ShowMessage(StringResources.Generic_PunchActionFailedNoLocationPermissionError,
                StringResources.Generic_PermissionError,
                StringResources.Generic_Ok,
                () => navigationService.GoBack());
                return;
            }
            else if (locationCapabilityStatus == LocationCapabilityStatus.Unknown)
            {
                await dialogService.ShowMessage(StringResources.Tlm_GpsUnknownErrorMessage,
                StringResources.Generic_PermissionError,
                StringResources.Generic_Ok,
                () => navigationService.GoBack());
                return;
            }

            // Started only after the capability checks pass, and stopped in UnloadedExecuted. The
            // punch handlers read GetLastKnownLocationAsync, which this polling is meant to keep
            // current.
            geoLocator.PollLocationInBackground(GeolocationAccuracy.Best, TimeSpan.FromSeconds(2));

            // Read here, after the capability checks, so the early returns above leave deviceGuid
            // at its default.
            deviceGuid = devicePreferencesReader.GetDeviceGuid();

            CommonResponse<MySchedule> scheduleResponse = null;

            // Same pattern as HandlePunchAction: the fetch runs inside Task.Run under the loading
            // dialog, and scheduleResponse is read after the await.
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                scheduleResponse = await mySchedulesApiService.GetDetailsAsync(scheduleGuid);
            }));

            // On failure the method returns before any can-execute events are raised, so the punch
            // buttons keep the state they had for the empty schedule.
            if (!scheduleResponse.IsSuccess())
            {
                var errorMessage = scheduleResponse.GetErrorMessages();
                await dialogService.ShowMessage(errorMessage,
                                                StringResources.Generic_ServerError,
                                                StringResources.Generic_Ok,
                                                null);
                return;
            }

            Schedule = observableMyScheduleMapper.Map(scheduleResponse.Payload);

            // AddBreakExecuted calls Breaks.Add without a null check, so a schedule mapped without
            // breaks gets an empty collection here.
            if (Schedule.Breaks is null)
                Schedule.Breaks = new System.Collections.ObjectModel.ObservableCollection<ObservableBreak>();

            RaisePunchActionsCanExecuteChanged();

            // OpenMapCommand is raised only here, because its predicate depends on the address
            // fields of the schedule just loaded.
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(OpenMapCommand);
        }

        /// <summary>
        /// Pairs with LoadedExecuted: it stops the polling that method started and resets Schedule
        /// to an empty instance.
        /// </summary>
        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            geoLocator.StopPollingLocationInBackground();
            InitializeVariables();
        }


        /// <summary>
        /// Passes the same four address fields that OpenMapCanExecute required to be non-empty.
        /// </summary>
        private async Task OpenMapExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            await mapLauncher.OpenMapAsync(Schedule.AddressLine1,
                                           Schedule.City,
                                           Schedule.State,
                                           Schedule.ZipCode);
        }

        /// <summary>
        /// Punch-in has no catch-up steps and goes straight to HandlePunchAction with a
        /// StartShiftAsync request.
        /// </summary>
        private async Task PunchInExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            await HandlePunchAction(location => mySchedulesApiService.StartShiftAsync(Schedule.GlobalIdentification,
                                                                                      deviceGuid,
                                                                                      location.Latitude,
                                                                                      location.Longitude));
        }

        /// <summary>
        /// Before ending the shift, it records any missing punch-in, then ends an open meal, then
        /// ends an open break. If any of these fails, EndShiftAsync is never sent.
        /// </summary>
        private async Task PunchOutExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // Inside these lambdas, schedule is the API snapshot passed by
            // HandlePendingPunchAction, not the Schedule property. The break-end check uses the
            // last break in that snapshot, and LastOrDefault gives null when the list is empty,
            // which Breaks?. also covers when the list itself is null.
            var arePendingPunchesDone = await HandlePendingPunchActions(new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingPunchInRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingPunchInActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingMealEndRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingMealEndActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingBreakEndRequired(schedule, schedule.Breaks?.LastOrDefault()),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingBreakEndActionAsync(schedule, deviceGuid, location)));

            if (!arePendingPunchesDone)
                return;

            await HandlePunchAction(location => mySchedulesApiService.EndShiftAsync(Schedule.GlobalIdentification,
                                                                                    deviceGuid,
                                                                                    location.Latitude,
                                                                                    location.Longitude));
        }

        /// <summary>
        /// A meal start first needs a recorded punch-in and ends any open break (the last one in
        /// the list). Unlike PunchOut, it does not check for a meal end, since the meal is just
        /// starting.
        /// </summary>
        private async Task MealStartExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var arePendingPunchesDone = await HandlePendingPunchActions(new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingPunchInRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingPunchInActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingBreakEndRequired(schedule, schedule.Breaks?.LastOrDefault()),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingBreakEndActionAsync(schedule, deviceGuid, location)));

            if (!arePendingPunchesDone)
                return;

            await HandlePunchAction(location => mySchedulesApiService.StartMealAsync(Schedule.GlobalIdentification,
                                                                                     deviceGuid,
                                                                                     location.Latitude,
                                                                                     location.Longitude));
        }

        /// <summary>
        /// The catch-up order is punch-in, then break end, then meal start, so a missing meal start
        /// is recorded before EndMealAsync is sent.
        /// </summary>
        private async Task MealEndExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var arePendingPunchesDone = await HandlePendingPunchActions(new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingPunchInRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingPunchInActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingBreakEndRequired(schedule, schedule.Breaks?.LastOrDefault()),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingBreakEndActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingMealStartRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingMealStartActionAsync(schedule, deviceGuid, location)));

            if (!arePendingPunchesDone)
                return;

            await HandlePunchAction(location => mySchedulesApiService.EndMealAsync(Schedule.GlobalIdentification,
                                                                                   deviceGuid,
                                                                                   location.Latitude,
                                                                                   location.Longitude));
        }

        /// <summary>
        /// Only adds an empty local row; nothing is sent to the server. The new row becomes the
        /// parameter for that row's BreakStart and BreakEnd commands. Only AddBreakCommand is
        /// re-raised, because only its rule depends on the number of rows.
        /// </summary>
        private void AddBreakExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            Schedule.Breaks.Add(new ObservableBreak());
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(AddBreakCommand);
        }

        /// <summary>
        /// Before starting a break it records any missing punch-in, ends an open meal, and ends a
        /// break when the validator finds one open. Unlike PunchOut and the meal commands, the
        /// break-end check uses the tapped row's times rather than the last break in the snapshot.
        /// </summary>
        private async Task BreakStartExecuted(ObservableBreak @break)
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var arePendingPunchesDone = await HandlePendingPunchActions(new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingPunchInRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingPunchInActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingMealEndRequired(schedule),
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingMealEndActionAsync(schedule, deviceGuid, location)),
                                                              new PendingPunchActionTuple(schedule =>
                                                              {
                                                                  // Copies only the start and end times of the tapped
                                                                  // row into an API Break. A null row gives a Break
                                                                  // with both times null. The perform step below
                                                                  // receives no break, so the service alone decides
                                                                  // which break it closes.
                                                                  var breakTuple = new Common.Mobile.Models.Api.Break
                                                                  {
                                                                      EndTime = @break?.EndTime,
                                                                      StartTime = @break?.StartTime
                                                                  };

                                                                  return pendingPunchActionService.IsPendingBreakEndRequired(schedule, breakTuple);
                                                              },
                                                                                          (schedule, location) => pendingPunchActionService.PerformPendingBreakEndActionAsync(schedule, deviceGuid, location)));

            if (!arePendingPunchesDone)
                return;

            await HandlePunchAction(location => mySchedulesApiService.StartBreakAsync(Schedule.GlobalIdentification,
                                                                                      deviceGuid,
                                                                                      location.Latitude,
                                                                                      location.Longitude));
        }

        /// <summary>
        /// Runs four catch-up steps in order: punch-in, meal end, break end for the tapped row, and
        /// then break start for that same row. All of them are checked against one snapshot taken
        /// before the first step, and EndBreakAsync is sent only if every step succeeds.
        /// </summary>
        private async Task BreakEndExecuted(ObservableBreak @break)
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEmptyEventAsync();

            var arePendingPunchesDone = await HandlePendingPunchActions(new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingPunchInRequired(schedule),
                                                                                       (schedule, location) => pendingPunchActionService.PerformPendingPunchInActionAsync(schedule, deviceGuid, location)),
                                                          new PendingPunchActionTuple(schedule => pendingPunchActionService.IsPendingMealEndRequired(schedule),
                                                                                       (schedule, location) => pendingPunchActionService.PerformPendingMealEndActionAsync(schedule, deviceGuid, location)),
                                                          new PendingPunchActionTuple(schedule =>
                                                          {
                                                              // Built the same way as in BreakStartExecuted: only
                                                              // start and end times come from the tapped row.
                                                              var breakTuple = new Common.Mobile.Models.Api.Break
                                                              {
                                                                  EndTime = @break?.EndTime,
                                                                  StartTime = @break?.StartTime
                                                              };

                                                              return pendingPunchActionService.IsPendingBreakEndRequired(schedule, breakTuple);
                                                          },
                                                                                       (schedule, location) => pendingPunchActionService.PerformPendingBreakEndActionAsync(schedule, deviceGuid, location)),
                                                          new PendingPunchActionTuple(schedule =>
                                                          {
                                                              // A second copy of the row's times for the
                                                              // break-start check, so a break with no recorded
                                                              // start gets one before it is ended.
                                                              var breakTuple = new Common.Mobile.Models.Api.Break
                                                              {
                                                                  EndTime = @break?.EndTime,
                                                                  StartTime = @break?.StartTime
                                                              };

                                                              return pendingPunchActionService.IsPendingBreakStartRequired(schedule, breakTuple);
                                                          },
                                                                                       (schedule, location) => pendingPunchActionService.PerformPendingBreakStartActionAsync(schedule, deviceGuid, location)));

            if (!arePendingPunchesDone)
                return;

            await HandlePunchAction(location => mySchedulesApiService.EndBreakAsync(Schedule.GlobalIdentification,
                                                                                    deviceGuid,
                                                                                    location.Latitude,
                                                                                    location.Longitude));
        }

        /// <summary>
        /// Shows a fixed localized message and reads no state from Schedule.
        /// </summary>
        private async Task DisplayRequestDetailsExecuted()
        {
            logger.LogEmptyTrace();

            await dialogService.ShowMessage(StringResources.Tlm_CreatedShiftRemovalRequestDetailsMessage,
                                            StringResources.Generic_Message,
                                            StringResources.Generic_Ok,
                                            null);
        }

        /// <summary>
        /// Hands the observable Schedule to the shift removal service as it is, without mapping it
        /// to the API model as the punch paths do.
        /// </summary>
        private void CreateShiftRemovalRequestExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEventAsync("User tapped \"create shift removal\" button");

            shiftRemovalRequestService.CreateShiftRemovalRequestAsync(Schedule);
        }

        /// <summary>
        /// Cancels through the same service, again passing the observable Schedule directly.
        /// </summary>
        private void CancelShiftRemovalRequestExecuted()
        {
            logger.LogEmptyTrace();
            appCenterAnalyticsLogger.LogEventAsync("User tapped \"cancel shift removal\" button");

            shiftRemovalRequestService.CancelPendingShiftRemovalRequestAsync(Schedule);
        }
    }
}
