/*
 * Drives the detail screen for a single time entry. On load it checks location permission, starts
 * background location polling and reads the device GUID; for a non-empty entry GUID it also
 * fetches the entry and maps it into the bindable TimeEntry. The four punch commands (shift start
 * and end, meal start and end) share HandlePunchAction, which gets a best-accuracy location, calls
 * the matching API method behind a loading dialog, and replaces TimeEntry with the server's
 * result. Each punch and map command decides whether it may run from the current TimeEntry, so
 * RaiseCanExecuteChanged has to follow every change to it. Unloading stops polling and resets
 * TimeEntry to a blank entry.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Location;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Permissions;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public class MyTimeEntryDetailsViewModel : ViewModelBase
    {
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly ICommandCanExecuteEventRaiser commandCanExecuteEventRaiser;
        private readonly IMyTimeEntriesApiService myTimeEntriesApiService;
        private readonly IObservableMyTimeEntryMapper observableMyTimeEntryMapper;
        private readonly IMapLauncher mapLauncher;
        private readonly IUserPreferencesReaderService userPreferencesReader;
        private readonly IDevicePreferencesReaderService devicePreferencesReader;
        private readonly IPermissionsService permissionsService;
        private readonly IGeoLocator geoLocator;
        private readonly ILocalizedSchedulePunchResponseMapper schedulePunchResponseMapper;
        private readonly ITimeEntryPunchValidator timeEntryPunchValidator;
        private readonly INavigationService navigationService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;

        /// <summary>
        /// Read from device preferences on each load and sent with every punch. It keeps its
        /// default when LoadedExecuted stops at the permission check.
        /// </summary>
        private Guid deviceGuid;
        private ObservableMyTimeEntry timeEntry;

        /// <summary>
        /// Bound state for the screen. MvvmLight's Set raises PropertyChanged only when the new
        /// reference differs, and replacing the entry does not re-evaluate the commands by itself.
        /// </summary>
        public ObservableMyTimeEntry TimeEntry
        {
            get
            {
                return timeEntry;
            }

            set
            {
                Set(nameof(TimeEntry), ref timeEntry, value);
            }
        }

        /// <summary>
        /// Takes the GUID of the entry to show; Guid.Empty means a new entry, and no details are
        /// fetched for it.
        /// </summary>
        public AsyncCommand<Guid> LoadedCommand { get; private set; }

        public AsyncCommand OpenMapCommand { get; private set; }

        public RelayCommand PunchInCommand { get; private set; }

        public RelayCommand PunchOutCommand { get; private set; }

        public RelayCommand MealStartCommand { get; private set; }

        public RelayCommand MealEndCommand { get; private set; }

        public RelayCommand UnloadedCommand { get; private set; }

        public MyTimeEntryDetailsViewModel(
            IAppCenterAnalyticsLogger acal,
            ICommandCanExecuteEventRaiser cceer,
            IMyTimeEntriesApiService mteas,
            IObservableMyTimeEntryMapper omtem,
            IMapLauncher ml,
            IUserPreferencesReaderService uprs,
            IDevicePreferencesReaderService dprs,
            IPermissionsService ps,
            IGeoLocator gl,
            ILocalizedSchedulePunchResponseMapper lsprm,
            ITimeEntryPunchValidator tepv,
            INavigationService ns,
            IDialogService ds,
            ILogger l)
        {
            appCenterAnalyticsLogger = acal;
            commandCanExecuteEventRaiser = cceer;
            myTimeEntriesApiService = mteas;
            observableMyTimeEntryMapper = omtem;
            mapLauncher = ml;
            userPreferencesReader = uprs;
            devicePreferencesReader = dprs;
            permissionsService = ps;
            geoLocator = gl;
            schedulePunchResponseMapper = lsprm;
            timeEntryPunchValidator = tepv;
            navigationService = ns;
            dialogService = ds;
            logger = l;

            InitializeVariables();

            LoadedCommand = new AsyncCommand<Guid>(LoadedExecuted);
            OpenMapCommand = new AsyncCommand(OpenMapExecuted, OpenMapCanExecute);
            PunchInCommand = new RelayCommand(PunchInExecuted, PunchInCanExecute);
            PunchOutCommand = new RelayCommand(PunchOutExecuted, PunchOutCanExecute);
            MealStartCommand = new RelayCommand(MealStartExecuted, MealStartCanExecute);
            MealEndCommand = new RelayCommand(MealEndExecuted, MealEndCanExecute);
            UnloadedCommand = new RelayCommand(UnloadedExecuted);
        }

        /// <summary>
        /// Called from the constructor and on unload, so a reopened screen starts from an empty
        /// entry rather than the previous one.
        /// </summary>
        private void InitializeVariables()
        {
            logger.LogEmptyTrace();

            TimeEntry = new ObservableMyTimeEntry();
        }

        /// <summary>
        /// Re-evaluates every command that has a CanExecute predicate. LoadedCommand and
        /// UnloadedCommand have none and are left out.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            logger.LogEmptyTrace();

            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(OpenMapCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(PunchInCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(PunchOutCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(MealStartCommand);
            commandCanExecuteEventRaiser.RaiseCanExecuteChanged(MealEndCommand);
        }

        private Task<Xamarin.Essentials.Location> GetDeviceLocationAsync()
        {
            logger.LogEmptyTrace();

            return geoLocator.GetCurrentLocationAsync(Xamarin.Essentials.GeolocationAccuracy.Best);
        }

        /// <summary>
        /// Shared by all four punch commands. It is async void because RelayCommand actions return
        /// void, so nothing awaits it. Exceptions raised while the loading call is awaited are
        /// handled by its own catch.
        /// </summary>
        private async void HandlePunchAction(Func<Xamarin.Essentials.Location, Task<CommonResponse<MyTimeEntryPunchActionResponse>>> punchActionFunc)
        {
            logger.LogEmptyTrace();

            CommonResponse<MyTimeEntryPunchActionResponse> punchActionResponse = null;

            try
            {
                // The location lookup and the API call run on a thread-pool task whose completion
                // the loading dialog awaits. punchActionResponse is assigned inside that task and
                // read after the await.
                await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
                {
                    var location = await GetDeviceLocationAsync();

                    punchActionResponse = await punchActionFunc(location);
                }));
            }
            catch (Exception ex)
            {
                logger.LogTrace(ex.ToString());

                await dialogService.ShowMessage(ex.Message, StringResources.SchedulePunchResponse_Title_PunchActionFailed, StringResources.Generic_Ok);

                // Returning here skips RaiseCanExecuteChanged, so the buttons keep the state they
                // had before the attempt.
                return;
            }

            if (!punchActionResponse.IsSuccess())
            {
                var message = string.Empty;

                // A failed response that still carries a payload is cast to PunchActionResponse,
                // and its status is mapped to a localized reason. Without a payload, the
                // transport's own error messages are shown instead.
                if (punchActionResponse.Payload != null)
                    message = schedulePunchResponseMapper.Map(((PunchActionResponse)punchActionResponse.Payload).Status);
                else
                    message = punchActionResponse.GetErrorMessages();

                await dialogService.ShowMessage(message, StringResources.SchedulePunchResponse_Title_PunchActionFailed, StringResources.Generic_Ok);
            }
            else
            {
                // On success the server's updated entry replaces TimeEntry, which changes which
                // punch actions are allowed next.
                TimeEntry = observableMyTimeEntryMapper.Map(punchActionResponse.Payload.MyTimeEntry);
            }

            // Runs after both the failure message and a successful update, so the buttons reflect
            // the current TimeEntry.
            RaiseCanExecuteChanged();
        }

        private bool OpenMapCanExecute()
        {
            // A null TimeEntry disables the map command rather than throwing.
            if (TimeEntry == null)
                return false;

            // All four address parts must be non-empty. For example, an entry with a street, city
            // and state but an empty zip code keeps the map command disabled.
            var canOpenMap =
                !string.IsNullOrEmpty(TimeEntry.AddressLine1) &&
                !string.IsNullOrEmpty(TimeEntry.City) &&
                !string.IsNullOrEmpty(TimeEntry.State) &&
                !string.IsNullOrEmpty(TimeEntry.ZipCode);

            return canOpenMap;
        }

        private bool PunchInCanExecute()
        {
            // The observable entry is mapped back to the API model so the shared validator can
            // decide. The other three punch predicates repeat this pattern with their own
            // validator checks.
            var timeEntry = observableMyTimeEntryMapper.Map(TimeEntry);

            var result = timeEntryPunchValidator.CanPunchIn(timeEntry);

            logger.LogTrace(result.ToString());

            return result;
        }

        private bool PunchOutCanExecute()
        {
            var timeEntry = observableMyTimeEntryMapper.Map(TimeEntry);

            var result = timeEntryPunchValidator.CanPunchOut(timeEntry);

            logger.LogTrace(result.ToString());

            return result;
        }

        private bool MealStartCanExecute()
        {
            var timeEntry = observableMyTimeEntryMapper.Map(TimeEntry);

            var result = timeEntryPunchValidator.CanStartMeal(timeEntry);

            logger.LogTrace(result.ToString());

            return result;
        }

        private bool MealEndCanExecute()
        {
            var timeEntry = observableMyTimeEntryMapper.Map(TimeEntry);

            var result = timeEntryPunchValidator.CanEndMeal(timeEntry);

            logger.LogTrace(result.ToString());

            return result;
        }

        private async Task LoadedExecuted(Guid timeEntryGuid)
        {
            logger.LogEmptyTrace();

            // Not awaited. Records whether the screen opened for a new entry (Guid.Empty) or an
            // existing one, with the GUID attached as a property.
            appCenterAnalyticsLogger.LogEventAsync(
                timeEntryGuid == Guid.Empty ? "New TimeEntry" : "Existing TimeEntry",
                "timeEntryGuid",
                timeEntryGuid.ToString());

            var isLocationPermissionEnabled = await permissionsService.CheckIsPermissionGrantedAsync(PermissionType.LocationWhenInUse);

            if (!isLocationPermissionEnabled)
            {
                // The dialog's dismissal callback navigates back. The early return leaves
                // background polling unstarted and deviceGuid unread.
                await dialogService.ShowMessage(
                    StringResources.Generic_PunchActionFailedNoLocationPermissionError,
                    StringResources.Generic_PermissionError,
                    StringResources.Generic_Ok,
                    () => navigationService.GoBack());

                return;
            }

            // Polling starts only after permission is confirmed and is stopped in
            // UnloadedExecuted, so each successful load should be paired with an unload.
            geoLocator.PollLocationInBackground();

            deviceGuid = devicePreferencesReader.GetDeviceGuid();

            // A new entry keeps the blank TimeEntry from InitializeVariables and goes straight to
            // re-evaluating the commands.
            if (timeEntryGuid != Guid.Empty)
            {
                var timeEntryResponse = await myTimeEntriesApiService.GetDetailsAsync(timeEntryGuid);

                // On a failed fetch the error is shown and the method returns before
                // RaiseCanExecuteChanged. The blank entry and the command states are left
                // unchanged.
                if (!timeEntryResponse.IsSuccess())
                {
                    var errorMessage = timeEntryResponse.GetErrorMessages();
                    await dialogService.ShowMessage(errorMessage, StringResources.Generic_ServerError, StringResources.Generic_Ok);

                    return;
                }

                TimeEntry = observableMyTimeEntryMapper.Map(timeEntryResponse.Payload);
            }

            RaiseCanExecuteChanged();
        }

        private async Task OpenMapExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            await mapLauncher.OpenMapAsync(TimeEntry.AddressLine1, TimeEntry.City, TimeEntry.State, TimeEntry.ZipCode);
        }

        private void PunchInExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            HandlePunchAction((location) =>
            {
                // Starting a shift is keyed by the employee GUID from user preferences. The other
                // three punches use the loaded entry's GlobalIdentification instead.
                var employeeGuid = userPreferencesReader.GetEmployeeGuid();

                return myTimeEntriesApiService.StartShiftAsync(employeeGuid, deviceGuid, location.Latitude, location.Longitude);
            });
        }

        private void PunchOutExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            // TimeEntry is read when the lambda runs inside the background task, so it refers to
            // whatever entry is loaded at that moment.
            HandlePunchAction((location) => myTimeEntriesApiService.EndShiftAsync(
                TimeEntry.GlobalIdentification,
                deviceGuid,
                location.Latitude,
                location.Longitude));
        }

        private void MealStartExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            HandlePunchAction((location) => myTimeEntriesApiService.StartMealAsync(
                TimeEntry.GlobalIdentification,
                deviceGuid,
                location.Latitude,
                location.Longitude));
        }

        private void MealEndExecuted()
        {
            logger.LogEmptyTrace();

            appCenterAnalyticsLogger.LogEmptyEventAsync();

            HandlePunchAction((location) => myTimeEntriesApiService.EndMealAsync(
                TimeEntry.GlobalIdentification,
                deviceGuid,
                location.Latitude,
                location.Longitude));
        }

        private void UnloadedExecuted()
        {
            logger.LogEmptyTrace();

            // Stops the polling begun in LoadedExecuted and clears the entry, so the next
            // LoadedCommand starts from a blank state.
            geoLocator.StopPollingLocationInBackground();

            InitializeVariables();
        }
    }
}
