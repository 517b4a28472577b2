/*
 * Funnels every public login overload into one of three core methods: activation, the
 * four-argument credentials call and the Guid token call. The shorter credentials overloads fill
 * in the login name, password, client GUID and division GUID from stored preferences. The token
 * overloads unwrap a token object or parse a string into a Guid. Each core method either writes
 * the mapped user through UpdateUserPreferencesModelAsync or shows text from
 * GetAuthenticationStatusMessage. Only the credentials and token paths refresh the notification
 * token after success, and only the activation and credentials paths save a password.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Retrievers;
using Lorvavan.Mobile.Ess.Notifications;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Mappers;
using Lorvavan.Mobile.Models.Preferences;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Common.Api.Transport.Responses;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    /// <summary>
    /// Runs the three sign-in paths: activation, credentials and token. Each one shows a loading
    /// dialog around the API call and treats a missing response or payload as UnknownError. On success it
    /// stores the user in preferences; on failure it shows a localized message. Either way it logs
    /// the outcome to App Center.
    /// </summary>
    public class AuthenticationExecutor : IAuthenticationExecutor
    {
        private readonly IActivationApiService activationApiService;
        private readonly IApiUserToUserPreferencesMapper userPreferencesMapper;
        private readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        private readonly IAuthenticationApiService authenticationApiService;
        private readonly IDialogService dialogService;
        private readonly ILogger logger;
        private readonly INotificationTokenUpdater notificationTokenUpdater;
        private readonly IPurchasedModulesRetriever purchasedModulesRetriever;
        private readonly IUAccountApiService accountApiService;
        private readonly IUserPreferencesReaderService userPreferencesReaderService;
        private readonly IUserPreferencesWriterService userPreferencesWriterService;

        /// <summary>
        /// Each dependency is stored as passed into a read-only field, so the collaborators are
        /// fixed for the executor's lifetime.
        /// </summary>
        public AuthenticationExecutor(
            IActivationApiService actAS,
            IApiUserToUserPreferencesMapper upm,
            IAppCenterAnalyticsLogger acal,
            IAuthenticationApiService aas,
            IDialogService ds,
            ILogger l,
            INotificationTokenUpdater ntu,
            IPurchasedModulesRetriever pmr,
            IUAccountApiService uaas,
            IUserPreferencesReaderService uprs,
            IUserPreferencesWriterService upws)
        {
            activationApiService = actAS;
            userPreferencesMapper = upm;
            appCenterAnalyticsLogger = acal;
            authenticationApiService = aas;
            dialogService = ds;
            logger = l;
            notificationTokenUpdater = ntu;
            purchasedModulesRetriever = pmr;
            accountApiService = uaas;
            userPreferencesReaderService = uprs;
            userPreferencesWriterService = upws;
        }

        /// <summary>
        /// Writes a subset of the API user's fields straight to preferences. Unlike the async
        /// overloads, it does not touch CanPunchIn, IsMobilePendingPunchAllowed or the password. It
        /// writes DivisionSchedulingType only when that value is non-empty, so a null or empty
        /// value leaves the stored one unwritten.
        /// </summary>
        private void UpdateUserPreferencesModel(Lorvavan.Common.Mobile.Models.Api.User loggedInUser)
        {
            logger.LogEmptyTrace();

            userPreferencesWriterService.SetLoginName(loggedInUser.LoginName);
            userPreferencesWriterService.SetProfileImagePath(loggedInUser.ProfileImagePath);
            userPreferencesWriterService.SetUsername(loggedInUser.Username);
            userPreferencesWriterService.SetFirstName(loggedInUser.FirstName);
            userPreferencesWriterService.SetLastName(loggedInUser.LastName);
            userPreferencesWriterService.SetUserGuid(loggedInUser.UsersGlobalId);
            userPreferencesWriterService.SetUserPin(loggedInUser.UserPin);
            userPreferencesWriterService.SetIsMobileAdmin(loggedInUser.IsMobileAdmin);
            userPreferencesWriterService.SetEmployeePersonalGuid(loggedInUser.EmployeePersonalGuid);
            userPreferencesWriterService.SetEmployeeGuid(loggedInUser.EmployeeGuid);

            if (!string.IsNullOrEmpty(loggedInUser.DivisionSchedulingType))
                userPreferencesWriterService.SetDivisionSchedulingType(loggedInUser.DivisionSchedulingType);
        }

        /// <summary>
        /// Token login has no password, so this passes null and the password setter is skipped; any
        /// password already stored is not written over.
        /// </summary>
        private Task UpdateUserPreferencesModelAsync(Models.Preferences.User user)
        {
            return UpdateUserPreferencesModelAsync(user, null);
        }

        private async Task UpdateUserPreferencesModelAsync(Models.Preferences.User user, string password)
        {
            logger.LogEmptyTrace();

            // The check runs before any setter, so a null user leaves preferences unchanged
            // instead of half updated.
            if (user == null) throw new ArgumentNullException(nameof(user));

            userPreferencesWriterService.SetCanPunchIn(user.CanPunchIn);
            // Written even when null or empty, unlike in UpdateUserPreferencesModel.
            userPreferencesWriterService.SetDivisionSchedulingType(user.DivisionSchedulingType);
            userPreferencesWriterService.SetEmployeeGuid(user.EmployeeGlobalId);
            userPreferencesWriterService.SetEmployeePersonalGuid(user.EmployeePersonalGlobalId);
            userPreferencesWriterService.SetFirstName(user.FirstName);
            userPreferencesWriterService.SetIsMobileAdmin(user.IsMobileAdmin);
            userPreferencesWriterService.SetIsMobilePendingPunchAllowed(user.IsMobilePendingPunchAllowed);
            userPreferencesWriterService.SetLastName(user.LastName);
            userPreferencesWriterService.SetLoginName(user.LoginName);
            userPreferencesWriterService.SetProfileImagePath(user.ProfileImagePath);
            userPreferencesWriterService.SetUsername(user.Username);
            // The only awaited write; a null or empty password skips it, so the stored password is
            // replaced only by a non-empty value.
            if (!string.IsNullOrEmpty(password)) await userPreferencesWriterService.SetPasswordAsync(password);
            userPreferencesWriterService.SetUserPin(user.UserPin);
            userPreferencesWriterService.SetUserGuid(user.UsersGlobalId);
        }

        /// <summary>
        /// Maps a status to localized error text. Success gives null because no message is shown
        /// on success. Any unlisted value throws NotSupportedException, so each new status needs a
        /// case here.
        /// </summary>
        private string GetAuthenticationStatusMessage(AuthenticationStatus authenticationStatus)
        {
            switch (authenticationStatus)
            {
                case AuthenticationStatus.Success:
                    return null;
                case AuthenticationStatus.InvalidUserName:
                    return StringResources.AuthenticationStatus_InvalidUserName;
                case AuthenticationStatus.InvalidPassword:
                    return StringResources.AuthenticationStatus_InvalidPassword;
                case AuthenticationStatus.AccountLockedOut:
                    return StringResources.AuthenticationStatus_AccountLockedOut;
                case AuthenticationStatus.AccountTimedOut:
                    return StringResources.AuthenticationStatus_AccountTimedOut;
                case AuthenticationStatus.UserLoginDisabled:
                    return StringResources.AuthenticationStatus_UserLoginDisabled;
                case AuthenticationStatus.RequireResetPwd:
                    return StringResources.AuthenticationStatus_RequireResetPwd;
                case AuthenticationStatus.ExpiredPwd:
                    return StringResources.AuthenticationStatus_ExpiredPwd;
                case AuthenticationStatus.ExpiredPwdWarning:
                    return StringResources.AuthenticationStatus_ExpiredPwdWarning;
                case AuthenticationStatus.UnknownError:
                    return StringResources.AuthenticationStatus_UnknownError;
                case AuthenticationStatus.SsoIdpFailure:
                    return StringResources.AuthenticationStatus_SsoIdpFailure;
                // The failure paths call this for every status that IsSuccessful rejects, so an
                // uncovered enum value makes the login method throw instead of showing a message.
                default:
                    throw new NotSupportedException($"Unhandled case: {authenticationStatus}");
            }
        }

        public async Task<AuthenticationStatus> ExecuteActivationLoginAsync(string username, string password)
        {
            logger.LogDebug("username: " + username);

            // Assigned inside the Task.Run lambda and read right after ShowLoading returns, so
            // ShowLoading must finish only after the passed task does; if the variable is still
            // null, the status falls back to UnknownError below.
            CommonResponse<AuthenticationResponse> authenticationResponse = null;
            // Task.Run starts the API call before ShowLoading is even entered, and the call runs
            // off the calling thread.
            await dialogService.ShowLoading(StringResources.ActivationLoginView_LoadingUserProfile, Task.Run(async () =>
            {
                authenticationResponse = await activationApiService.ActivateUserAsync(username, password);
            }));

            // A null response or payload counts as UnknownError, so that case takes the failure path and
            // shows the unknown-error message.
            var authenticationStatus = authenticationResponse?.Payload?.AuthenticationStatus
                ?? AuthenticationStatus.UnknownError;

            // LoginName is the username argument, not a value from the response, so a failed
            // activation still records the name that was typed.
            var analyticsDictionary = new Dictionary<string, string>()
            {
                { "LoginName", username },
                { "AuthenticationStatus", authenticationStatus.ToString() }
            };

            if (authenticationStatus.IsSuccessful())
            {
                // Payload is dereferenced without a check; this relies on IsSuccessful returning
                // false for the UnknownError fallback, since that fallback is the only way Payload
                // can be null here.
                var user = userPreferencesMapper.Map(authenticationResponse.Payload.AuthenticatedUser);
                // Activation passes the password on, so it is stored along with the mapped user.
                await UpdateUserPreferencesModelAsync(user, password);
                appCenterAnalyticsLogger.LogEventAsync("Login success", analyticsDictionary);
            }
            else
            {
                // Example: a payload with InvalidPassword gives
                // StringResources.AuthenticationStatus_InvalidPassword, shown with the
                // Generic_SignInError and Generic_Ok strings.
                var message = GetAuthenticationStatusMessage(authenticationStatus);

                await dialogService.ShowMessage(message,
                    StringResources.Generic_SignInError, StringResources.Generic_Ok, null);

                appCenterAnalyticsLogger.LogEventAsync("Login failed", analyticsDictionary);
            }
            // The caller receives the same status that was logged, including the UnknownError
            // fallback when no payload arrived.
            return authenticationStatus;
        }

        /// <summary>
        /// Re-runs credentials login with the login name and password read from preferences. The
        /// call then passes through the two-argument overload, which adds the stored client and
        /// division GUIDs. A successful run writes the same password back.
        /// </summary>
        public async Task<AuthenticationStatus> ExecuteCredentialsLoginAsync()
        {
            logger.LogTrace("Empty params");

            var username = userPreferencesReaderService.GetLoginName();
            var password = await userPreferencesReaderService.GetPasswordAsync();
            return await ExecuteCredentialsLoginAsync(username, password);
        }

        /// <summary>
        /// Fills in the client and division GUIDs from preferences; callers that already know them
        /// use the four-argument overload directly.
        /// </summary>
        public Task<AuthenticationStatus> ExecuteCredentialsLoginAsync(string username, string password)
        {
            logger.LogTrace("Username/password");

            var clientGuid = userPreferencesReaderService.GetClientGuid();
            var divisionGuid = userPreferencesReaderService.GetDivisionGuid();
            return ExecuteCredentialsLoginAsync(username, password, clientGuid, divisionGuid);
        }

        public async Task<AuthenticationStatus> ExecuteCredentialsLoginAsync(
            string username,
            string password,
            Guid clientGuid,
            Guid divisionGuid)
        {
            // The trace includes the username and GUIDs but leaves out the password.
            logger.LogTrace($"{nameof(username)}: {username}, {nameof(clientGuid)}: {clientGuid}, {nameof(divisionGuid)}: {divisionGuid}");

            CommonResponse<AuthenticationResponse> authenticationResponse = null;
            await dialogService.ShowLoading(StringResources.LoginCredentialsView_LoggingInStatus, Task.Run(async () =>
            {
                authenticationResponse = await authenticationApiService
                    .AuthenticateCredentialsAsync(username, password, clientGuid, divisionGuid);
            }));

            // As with activation, a missing response or payload is treated as UnknownError.
            var authenticationStatus = authenticationResponse?.Payload?.AuthenticationStatus
                ?? AuthenticationStatus.UnknownError;

            var analyticsDictionary = new Dictionary<string, string>()
            {
                { "LoginName", username },
                { "AuthenticationStatus", authenticationStatus.ToString() }
            };

            if (authenticationStatus.IsSuccessful())
            {
                var user = userPreferencesMapper.Map(authenticationResponse.Payload.AuthenticatedUser);
                await UpdateUserPreferencesModelAsync(user, password);
                appCenterAnalyticsLogger.LogEventAsync("Login success", analyticsDictionary);
                // Runs only after a successful login and after the user has been written to
                // preferences; activation login has no such step.
                await notificationTokenUpdater.UpdateNotificationTokenAsync();
            }
            else
            {
                var message = GetAuthenticationStatusMessage(authenticationStatus);

                await dialogService.ShowMessage(message,
                    StringResources.Generic_SignInError, StringResources.Generic_Ok, null);

                appCenterAnalyticsLogger.LogEventAsync("Login failed", analyticsDictionary);
            }
            return authenticationStatus;
        }

        /// <summary>
        /// Unwraps the token object's string; a null lorvavanToken throws NullReferenceException
        /// here, before any dialog appears.
        /// </summary>
        public Task<AuthenticationStatus> ExecuteTokenLoginAsync(LorvavanToken lorvavanToken)
        {
            logger.LogTrace("LorvavanToken");

            return ExecuteTokenLoginAsync(lorvavanToken.Token);
        }

        public Task<AuthenticationStatus> ExecuteTokenLoginAsync(string lorvavanTokenString)
        {
            logger.LogTrace("lorvavanTokenString");

            // Guid.Parse throws FormatException for a malformed string and ArgumentNullException
            // for null, so bad input fails before the loading dialog opens.
            var lorvavanTokenGuid = Guid.Parse(lorvavanTokenString);
            return ExecuteTokenLoginAsync(lorvavanTokenGuid);
        }

        public async Task<AuthenticationStatus> ExecuteTokenLoginAsync(Guid lorvavanTokenGuid)
        {
            logger.LogTrace($"{nameof(lorvavanTokenGuid)}: {lorvavanTokenGuid}");

            CommonResponse<AuthenticationResponse> authenticationResponse = null;
            await dialogService.ShowLoading(StringResources.Generic_Loading, Task.Run(async () =>
            {
                // Unlike the credentials path, the client and division GUIDs are read inside the
                // background task rather than before it.
                var clientGuid = userPreferencesReaderService.GetClientGuid();
                var divisionGuid = userPreferencesReaderService.GetDivisionGuid();
                authenticationResponse = await authenticationApiService
                       .AuthenticateUserTokenAsync(lorvavanTokenGuid, clientGuid, divisionGuid);
            }));

            var authenticationStatus = authenticationResponse?.Payload?.AuthenticationStatus
                ?? AuthenticationStatus.UnknownError;

            // Token login has no username, so LoginName comes from the returned user. It falls
            // back to "UNKNOWN" when the response, payload, user or its login name is null.
            var analyticsDictionary = new Dictionary<string, string>()
            {
                { "LoginName", authenticationResponse?.Payload?.AuthenticatedUser?.LoginName ?? "UNKNOWN" },
                { "AuthenticationStatus", authenticationStatus.ToString() }
            };

            if (authenticationStatus.IsSuccessful())
            {
                var user = userPreferencesMapper.Map(authenticationResponse.Payload.AuthenticatedUser);
                // Uses the one-argument overload, so token login writes no password.
                await UpdateUserPreferencesModelAsync(user);
                appCenterAnalyticsLogger.LogEventAsync("Login success", analyticsDictionary);
                await notificationTokenUpdater.UpdateNotificationTokenAsync();
            }
            else
            {
                var message = GetAuthenticationStatusMessage(authenticationStatus);

                await dialogService.ShowMessage(message,
                    StringResources.Generic_SignInError, StringResources.Generic_Ok, null);

                appCenterAnalyticsLogger.LogEventAsync("Login failed", analyticsDictionary);
            }
            return authenticationStatus;
        }
    }
}
