/*
 * Tests for the deep-link parser, the single-use navigation request store, the push notification
 * mapper, sign-in error messages, and parking a push request until sign-in. Interfaces are
 * replaced by Fake<T>, a DispatchProxy that sends every call to a handler, so a test can record
 * arguments, forward to a real object or answer with fixed data. In the last test, a real
 * NavigationRequestRepository is shared: the notification handler writes to it, and
 * InitialAuthenticatedViewRetriever reads from it after sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Bcl.Xamarin.Threading;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.Ess.BusinessLogic;
using Lorvavan.Mobile.Ess.Notifications;
using Lorvavan.Mobile.Localization;
using Xunit;

namespace Lorvavan.Tests
{
    public class EssLogicTests
    {
        /// <summary>Any interface, answering each call through a handler (default values otherwise).</summary>
        public class Fake<T> : DispatchProxy where T : class
        {
            /// <summary>
            /// Null means every call gets the default result worked out in Invoke.
            /// </summary>
            Func<MethodInfo, object[], object> handler;

            public static T Create(Func<MethodInfo, object[], object> handler = null)
            {
                // DispatchProxy.Create returns a T that is really a Fake<T>; the cast through
                // object reaches that Fake<T> to store the handler.
                var fake = Create<T, Fake<T>>();
                ((Fake<T>)(object)fake).handler = handler;
                return fake;
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // A non-null handler result always wins. Otherwise a plain Task method gets a
                // completed task, a value type its default and anything else null, including
                // Task<T>.
                var result = handler?.Invoke(method, args);
                if (result != null) return result;
                if (method.ReturnType == typeof(Task)) return Task.CompletedTask;
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void)
                    ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        [Fact]
        public void UrlParserTurnsTheForgotPasswordLinkIntoTheSecurityQuestionPage()
        {
            // The https link and the app-scheme link with the same path both give a request for
            // the security question page with the guid. A path of another kind gives null.
            var parser = new LorvavanUrlParser();
            var guid = Guid.NewGuid();

            var fromEmail = parser.ParseUrl($"https://acme.lorvavan.example/ForgotPasswordSecurityQuestion/{guid}/Verify");
            var fromAppScheme = parser.ParseUrl(new Uri($"lorvavan-mobile://ForgotPasswordSecurityQuestion/{guid}/Verify"));

            Assert.Equal(new NavigationRequest("ForgotPasswordSecurityQuestionViewModel", guid), fromEmail);
            Assert.Equal(new NavigationRequest("ForgotPasswordSecurityQuestionViewModel", guid), fromAppScheme);
            Assert.Null(parser.ParseUrl($"https://acme.lorvavan.example/Home/{guid}/Index"));
        }

        [Fact]
        public void NavigationRequestRepositoryHandsARequestOutOnce()
        {
            var repository = new NavigationRequestRepository();
            var request = new NavigationRequest("MyNotificationsIndexViewModel");

            repository.SetNavigationRequest("PendingAuthenticatedNavigationRequest", request);

            // Requests are kept per key: another key gives null, and the first read with the right
            // key returns the same object and removes it, so a second read gives null.
            Assert.Null(repository.GetSingleUseNavigationRequest("PendingUnauthenticatedNavigationRequest"));
            Assert.Same(request, repository.GetSingleUseNavigationRequest("PendingAuthenticatedNavigationRequest"));
            Assert.Null(repository.GetSingleUseNavigationRequest("PendingAuthenticatedNavigationRequest"));
        }

        [Fact]
        public void NotificationMapperSendsShiftOfferPushesToTheOfferAndOthersToTheNotifications()
        {
            var mapper = new LorvavanNotificationMapper();
            var offerGuid = Guid.NewGuid();

            // A push with a model type and guid opens the matching details page; one without them
            // opens the notifications index with a null parameter.
            var shiftOffer = mapper.Map(new Dictionary<string, object>
            {
                { "title", "New shift" }, { "body", "A shift is offered" },
                { "NotificationModelType", "VW_API_SELF_MyShiftPost" }, { "NotificationModelGuid", offerGuid.ToString() }
            });
            var plain = mapper.Map(new Dictionary<string, object> { { "title", "Hello" }, { "body", "News" } });

            Assert.Equal(new NavigationRequest("MyShiftOfferDetailsViewModel", offerGuid), shiftOffer.NavigationRequest);
            Assert.Equal("A shift is offered", shiftOffer.Body);
            Assert.Equal(new NavigationRequest("MyNotificationsIndexViewModel", null), plain.NavigationRequest);
        }

        [Fact]
        public async Task FailedSignInShowsTheMessageOfItsStatus()
        {
            AuthenticationStatus? answered = null;
            string shownMessage = null;
            // Every method of the activation API answers with the response for the current status,
            // or with a completed task holding null when answered is null.
            var activationApi = Fake<IActivationApiService>.Create((m, a) => Task.FromResult(answered == null
                ? null
                : new CommonResponse<AuthenticationResponse> { Payload = new AuthenticationResponse { AuthenticationStatus = answered.Value } }));
            var dialogs = Fake<IDialogService>.Create((m, a) =>
            {
                // ShowLoading returns its second argument, so whatever the executor passes there
                // comes back to it unchanged. ShowMessage records its first argument as the shown
                // text.
                if (m.Name == nameof(IDialogService.ShowLoading)) return a[1];
                if (m.Name == nameof(IDialogService.ShowMessage)) shownMessage = (string)a[0];
                return null;
            });
            var executor = new AuthenticationExecutor(activationApi, null, Fake<IAppCenterAnalyticsLogger>.Create(), null,
                dialogs, Fake<ILogger>.Create(), null, null, null, null, null);

            foreach (AuthenticationStatus status in Enum.GetValues(typeof(AuthenticationStatus)))
            {
                // Successful statuses and TokenExpired are skipped. Every other status must come
                // back unchanged and show the non-empty text keyed "AuthenticationStatus_" plus
                // its name.
                if (status.IsSuccessful() || status.ToString() == "TokenExpired") continue;
                answered = status;
                shownMessage = null;

                Assert.Equal(status, await executor.ExecuteActivationLoginAsync("jdoe", "secret"));
                Assert.Equal(StringResources.GetStringByKey("AuthenticationStatus_" + status), shownMessage);
                Assert.False(string.IsNullOrEmpty(shownMessage));
            }

            // No answer at all counts as an unknown error.
            answered = null;
            Assert.Equal(AuthenticationStatus.UnknownError, await executor.ExecuteActivationLoginAsync("jdoe", "secret"));
            Assert.Equal(StringResources.AuthenticationStatus_UnknownError, shownMessage);
        }

        [Fact]
        public async Task PushViewedWhileSignedOutOpensItsPageAfterTheNextSignIn()
        {
            var repository = new NavigationRequestRepository();
            var parked = new TaskCompletionSource<bool>();
            // Each call is forwarded to the real repository; a SetNavigationRequest call also
            // completes parked, so the test can await the moment the request is stored.
            var watchedRepository = Fake<INavigationRequestRepository>.Create((m, a) =>
            {
                var result = m.Invoke(repository, a);
                if (m.Name == nameof(INavigationRequestRepository.SetNavigationRequest)) parked.TrySetResult(true);
                return result;
            });
            // Every call answers Success with payload false, the answer this test uses for a
            // signed-out user.
            var signedOut = Fake<IAuthenticationApiService>.Create((m, a) =>
                Task.FromResult(new CommonResponse<bool> { Status = ResponseStatus.Success, Payload = false }));
            // Runs the passed action at once on the calling thread, so the dialog opens without a
            // UI loop.
            var onUiThread = Fake<IForegroundThreadInvoker>.Create((m, a) => { ((Action)a[0])(); return null; });
            var navigation = Fake<INavigationService>.Create();
            var handler = new NotificationEventHandler(signedOut, new DialogService(null, null), onUiThread,
                Fake<ILogger>.Create(), watchedRepository, navigation, null, new LorvavanNotificationMapper());
            var offerGuid = Guid.NewGuid();

            // This model type differs from the one in the mapper test, yet it is expected to lead
            // to the same offer details page.
            handler.OnForegroundNotificationReceived(new Dictionary<string, object>
            {
                { "title", "New shift" }, { "body", "A shift is offered to you" },
                { "NotificationModelType", "VW_API_ScheduleOccurrenceData_PostingOffer" }, { "NotificationModelGuid", offerGuid.ToString() }
            });
            var dialog = Assert.Single(UserDialogs.OpenDialogs.Where(d => d.Message == "A shift is offered to you"));
            Assert.Equal(DialogKind.Confirm, dialog.Kind);
            // Answering View on the confirm dialog stores the request instead of navigating. The
            // test waits at most 10 seconds for that.
            dialog.Answer(StringResources.Generic_View);
            await parked.Task.WaitAsync(TimeSpan.FromSeconds(10));

            // After sign-in, the retriever reads the same repository and returns the stored
            // request for the offer.
            var afterSignIn = new InitialAuthenticatedViewRetriever(Fake<ILogger>.Create(), repository, navigation).GetInitialView();
            Assert.Equal(new NavigationRequest("MyShiftOfferDetailsViewModel", offerGuid), afterSignIn);
        }
    }
}
