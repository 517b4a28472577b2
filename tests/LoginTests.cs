/*
 * Covers sign-in on a fresh device and on an activated one. LoginSteps holds the shared steps:
 * starting a phone, waiting for a page to stop changing, activating through ActivationSteps,
 * closing and relaunching the app, recording server requests and counting a user's sessions. Most
 * asserts compare against StringResources texts, so they follow the app's own strings. The tests
 * check the exit prompt, password and PIN sign-in, the two PIN login endpoints, PIN validation,
 * and forced or expired password changes. Server state (sessions, tokens, passwords) is read under
 * lock (server.State).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Localization;
using LorvavanServer;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Steps of the login tests: activating a device through its screens, and closing and reopening the app.</summary>
    public static class LoginSteps
    {
        public static Phone NewPhone(ServerFixture server) => new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });

        /// <summary>
        /// A page counts as shown only with no dialog over it.
        /// </summary>
        public static bool On(this ScreenShot shot, string view) => !shot.HasDialog && shot.Page?.GetType().Name == view;

        /// <summary>Waits for the view (and a target on it), then until the screen is still for half a second, as a user would.</summary>
        public static ScreenShot WaitOn(this Phone phone, string view, string target = null)
        {
            // still holds the text of the last poll and since holds when that text first appeared.
            // A failed check, or any change of text, resets both. The wait therefore ends only
            // after more than 500 ms of unchanged text on the view, with the target present and no
            // "(loading". For example, with text A at 0 ms and text B from 200 ms on, it first
            // returns true at a poll after 700 ms. The first poll never passes, because still
            // starts as null.
            string still = null;
            DateTime since = DateTime.UtcNow;
            return phone.WaitFor(s =>
            {
                if (!s.On(view) || (target != null && s.Find(target) == null) || s.Text.Contains("(loading") || s.Text != still)
                {
                    still = s.Text;
                    since = DateTime.UtcNow;
                    return false;
                }
                return DateTime.UtcNow - since > TimeSpan.FromMilliseconds(500);
            });
        }

        public static bool IsEnabled(this ScreenShot shot, string key) => ((VisualElement)shot.Find(key).Element).IsEnabled;

        /// <summary>ActivationLogin, PIN (or skip), permissions, ProfileSettings (North Clinic when asked), ActivationSuccess, Home.</summary>
        public static void Activate(this Phone phone, ServerFixture server, string login, string pin)
        {
            // Delegates to ActivationSteps and forwards pin; a null pin is passed on as is.
            ActivationSteps.Activate(phone, server, login, pin: pin);
        }

        /// <summary>The user closes the app (its process ends) and opens it again later.</summary>
        public static void Reopen(this Phone phone)
        {
            // Settle runs before Close; Launch inside Do then opens the app again.
            phone.Settle();
            phone.Close();
            phone.Do(system => system.Launch());
        }

        /// <summary>The requests the server gets from now on ("POST /Authentication/AuthenticateUserToken -> 200"...).</summary>
        public static List<string> Record(this ServerFixture server)
        {
            // Assigning Log replaces any earlier handler, so only the newest recorder on a server
            // gets lines. Readers lock the returned list, as the handler does on each add.
            var requests = new List<string>();
            server.State.Log = line => { lock (requests) requests.Add(line); };
            return requests;
        }

        public static int Sessions(this ServerFixture server, string login)
        {
            // Counts the sessions whose UserGuid matches the one UserByLogin gives for login.
            lock (server.State)
                return server.State.Sessions.Values.Count(x => x.UserGuid == server.State.UserByLogin(login).UserGuid);
        }
    }

    public class LoginTests
    {
        /// <summary>
        /// Builds the expected Home welcome line from the app's own format string.
        /// </summary>
        static string Welcome(string fullName) => string.Format(StringResources.HomeView_WelcomeText, fullName);

        /// <summary>
        /// No keeps the process running on the sign-in page. Yes ends the process with no top
        /// activity left. A launch in a new process must then show the Activate screen with "Sign
        /// in" as target 5.
        /// </summary>
        [Fact]
        public void BackOnTheSignInPageAsksToExit_NoStaysOnThePage_YesEndsTheAppsProcess()
        {
            using var server = new ServerFixture();
            using var phone = LoginSteps.NewPhone(server);
            phone.WaitOn("ActivationLoginView", "Sign in");
            phone.Do(system => Commands.Back(system));
            Assert.Contains(StringResources.Generic_ExitPromptMessage, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_No);
            phone.WaitOn("ActivationLoginView", "Sign in");
            Assert.True(phone.System.IsProcessRunning);

            phone.Do(system => Commands.Back(system));
            phone.WaitFor(s => s.HasDialog);
            phone.Tap(StringResources.Generic_Yes);
            phone.WaitFor(s => phone.System.IsProcessKilled && phone.System.Top == null);
            Assert.Contains("[5] button \"Sign in\"", phone.InNewProcess("== Activate ==", "launch"));
        }

        /// <summary>
        /// After activation without a PIN and a reopen, the sign-in page has the username filled
        /// in. Signing in adds one session and leads to the PIN setup page. The PIN typed twice
        /// reaches Home and leaves exactly one token for the employee.
        /// </summary>
        [Fact]
        public void PasswordLoginOnActivatedAppWithoutTokenLeadsToPinScreenThenHome()
        {
            using var server = new ServerFixture();
            using var phone = LoginSteps.NewPhone(server);
            phone.Activate(server, Seeded.Employee, null);
            phone.Reopen();

            Assert.Equal(Seeded.Employee, ((Entry)phone.WaitOn("LoginCredentialsView", "Password").Find("Username").Element).Text);
            int sessions = server.Sessions(Seeded.Employee);
            phone.Type("Password", Seeded.Password);
            phone.Tap("Sign in");
            phone.WaitOn("ModifyTokenView", "entry");
            Assert.Equal(sessions + 1, server.Sessions(Seeded.Employee));
            phone.Type("entry", "4321");
            phone.WaitFor(s => s.On("ModifyTokenView") && s.Text.Contains(StringResources.CreateTokenView_ConfirmPinStatus));
            phone.Type("entry", "4321");
            Assert.Contains(Welcome("Emma Employee"), phone.WaitOn("HomeView").Text);
            lock (server.State)
                Assert.Single(server.State.Tokens, t => t.UserGuid == Seeded.EmployeeUserGuid);
        }

        /// <summary>
        /// An empty username disables Sign in. The locked-out login shows its message and gets no
        /// session.
        /// </summary>
        [Fact]
        public void EmptyUsernameKeepsLogInDisabled_LockedOutAccountShowsLockedOutMessage()
        {
            using var server = new ServerFixture();
            using var phone = LoginSteps.NewPhone(server);
            phone.Activate(server, Seeded.Employee, null);
            phone.Reopen();

            phone.WaitOn("LoginCredentialsView", "Password");
            phone.Type("Username", "");
            phone.Type("Password", Seeded.Password);
            Assert.False(phone.Screen.IsEnabled("Sign in"));

            phone.Type("Username", Seeded.LockedOut);
            phone.Tap("Sign in");
            var shot = phone.WaitFor(s => s.HasDialog);
            Assert.Contains(StringResources.AuthenticationStatus_AccountLockedOut, shot.Text);
            phone.Tap(StringResources.Generic_Ok);
            Assert.Equal(0, server.Sessions(Seeded.LockedOut));
        }

        /// <summary>
        /// Each pass uses a new phone on the same server. After activating with PIN 1234 and
        /// reopening, entering the PIN must reach Home with exactly one Authenticate request, to
        /// that user's endpoint, and one more session. The space after the endpoint in the assert
        /// keeps it from matching a longer path.
        /// </summary>
        [Fact]
        public void PinLoginGoesHome_TokenForAUserAndStoredPasswordForAnSsoClient()
        {
            using var server = new ServerFixture();
            foreach (var (login, name, endpoint) in new[]
            {
                (Seeded.Employee, "Emma Employee", "/Authentication/AuthenticateUserToken"),
                (Seeded.SsoUser, "Sam Sso", "/Authentication/AuthenticateCredentials"),
            })
            {
                using var phone = LoginSteps.NewPhone(server);
                phone.Activate(server, login, "1234");
                phone.Reopen();
                phone.WaitOn("LoginTokenView", "entry");
                // Recording starts once the PIN page shows, so requests from activation and the
                // reopen are not counted.
                var requests = server.Record();
                int sessions = server.Sessions(login);

                phone.Type("entry", "1234");
                Assert.Contains(Welcome(name), phone.WaitOn("HomeView").Text);
                lock (requests)
                    Assert.Contains("POST " + endpoint + " ", Assert.Single(requests, r => r.Contains("/Authentication/Authenticate")));
                Assert.Equal(sessions + 1, server.Sessions(login));
            }
        }

        /// <summary>
        /// Both errors must come with no Authenticate request reaching the server.
        /// </summary>
        [Fact]
        public void ShortPinShowsValidationError_WrongPinShowsIncorrectPinWithoutAskingServer()
        {
            using var server = new ServerFixture();
            using var phone = LoginSteps.NewPhone(server);
            phone.Activate(server, Seeded.Employee, "1234");
            phone.Reopen();
            phone.WaitOn("LoginTokenView", "entry");
            var requests = server.Record();

            phone.Type("entry", "123");
            // Three digits bring no dialog by themselves, so Enter is sent on the entry using a
            // fresh capture of the screen.
            phone.Do(system => Commands.Enter(AndroidHost.Screen.Capture(system), "entry"));
            Assert.Contains(StringResources.Generic_PinValidationError, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);

            phone.WaitOn("LoginTokenView", "entry");
            // Four digits bring the error dialog without Enter.
            phone.Type("entry", "9999");
            Assert.Contains(StringResources.LoginTokenView_IncorrectPinError, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);
            lock (requests)
                Assert.DoesNotContain(requests, r => r.Contains("/Authentication/Authenticate"));
        }

        /// <summary>
        /// On a phone activated as the employee, signing in as Seeded.MustReset brings the
        /// reset-required dialog. Entries 1 to 3 take the old, new and repeated password. After the
        /// success dialog, the app signs in by itself and shows the PIN page. The server then holds
        /// the new password with MustResetPassword cleared and exactly one session for that user.
        /// </summary>
        [Fact]
        public void ServerRequiresResetThenNewPasswordSignsInAutomatically()
        {
            using var server = new ServerFixture();
            using var phone = LoginSteps.NewPhone(server);
            phone.Activate(server, Seeded.Employee, null);
            phone.Reopen();

            phone.WaitOn("LoginCredentialsView", "Password");
            phone.Type("Username", Seeded.MustReset);
            phone.Type("Password", Seeded.Password);
            phone.Tap("Sign in");
            Assert.Contains(StringResources.AuthenticationStatus_RequireResetPwd, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);

            phone.WaitOn("ResetPasswordView", "3");
            phone.Type("1", Seeded.Password);
            phone.Type("2", "Brandn3wPass");
            phone.Type("3", "Brandn3wPass");
            phone.Tap(StringResources.ResetPasswordView_ResetPasswordButtonText);
            Assert.Contains(StringResources.ResetPasswordView_SuccessDialogMessage, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);

            phone.WaitOn("ModifyTokenView", "entry"); // signed in with the new password: the PIN screen
            lock (server.State)
            {
                var user = server.State.UserByLogin(Seeded.MustReset);
                Assert.Equal("Brandn3wPass", user.Password);
                Assert.False(user.MustResetPassword);
            }
            Assert.Equal(1, server.Sessions(Seeded.MustReset));
        }

        /// <summary>
        /// On a fresh device, the expired flag sends sign-in to ResetPasswordView. A new password
        /// equal to the old one keeps the button disabled. A wrong old password shows its message
        /// and leaves the stored password unchanged.
        /// </summary>
        [Fact]
        public void ExpiredPassword_NewEqualToOldKeepsSubmitDisabled_WrongOldPasswordShowsItsMessage()
        {
            using var server = new ServerFixture();
            lock (server.State)
                server.State.UserByLogin(Seeded.Employee).PasswordExpired = true; // the server says: expired
            using var phone = LoginSteps.NewPhone(server);
            phone.WaitOn("ActivationLoginView");
            phone.Type("Username", Seeded.Employee);
            phone.Type("Password", Seeded.Password);
            phone.Tap("Sign in");
            Assert.Contains(StringResources.AuthenticationStatus_ExpiredPwd, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);

            phone.WaitOn("ResetPasswordView", "3");
            phone.Type("1", Seeded.Password);
            phone.Type("2", Seeded.Password);
            phone.Type("3", Seeded.Password);
            Assert.False(phone.Screen.IsEnabled(StringResources.ResetPasswordView_ResetPasswordButtonText));

            phone.Type("1", "Wr0ngOldPass");
            phone.Type("2", "Brandn3wPass");
            phone.Type("3", "Brandn3wPass");
            phone.Tap(StringResources.ResetPasswordView_ResetPasswordButtonText);
            Assert.Contains(StringResources.ResetPasswordView_OldPasswordIncorrectDialogMessage, phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap(StringResources.Generic_Ok);
            lock (server.State)
                Assert.Equal(Seeded.Password, server.State.UserByLogin(Seeded.Employee).Password);
        }
    }
}
