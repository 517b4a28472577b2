/*
 * Drives the app's activation end to end against a test server, through a Phone that renders
 * screens and lets tests type, tap and wait on screenshots. ActivationSteps holds the reusable
 * steps: sign-in, PIN creation, the permissions prompt and the client and division pickers, which
 * Activate chains to reach Home. Each step first waits for the page it expects, so its typing and
 * taps land on that page. Tests read ServerFixture.State under its lock to check the sessions,
 * tokens and devices the app created, and read Preferences and SecureStorage for what the app
 * kept. DeviceStandIn.GrantedPermissions is shared by the whole process, so tests that need a
 * fresh install clear it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Localization;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Steps of the activation as the user does them, for any test that needs an activated phone.</summary>
    public static class ActivationSteps
    {
        /// <summary>
        /// Only Hostname is set, pointing at this fixture's BaseUrl, so the app talks to the server
        /// owned by the current test.
        /// </summary>
        public static Phone NewPhone(ServerFixture server) =>
            new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });

        /// <summary>
        /// A page counts as ready only when its view type name matches, no dialog covers it and no
        /// text contains "(loading". The screenshot that passed is returned so callers can assert
        /// on it.
        /// </summary>
        public static ScreenShot WaitForPage(this Phone phone, string view) =>
            phone.WaitFor(s => s.Page?.GetType().Name == view && !s.HasDialog && !s.Text.Contains("(loading"));

        /// <summary>
        /// Matches any open dialog whose screen text contains the given text; the page under the
        /// dialog is not checked.
        /// </summary>
        public static ScreenShot WaitForDialog(this Phone phone, string text) =>
            phone.WaitFor(s => s.HasDialog && s.Text.Contains(text));

        /// <summary>Types the login and password on the activation screen and taps Sign in.</summary>
        public static void SignIn(Phone phone, string login, string password = Seeded.Password)
        {
            phone.WaitForPage("ActivationLoginView");
            // Fields and buttons are found by their localized labels from StringResources, so the
            // steps follow the app's own texts.
            phone.Type(StringResources.Generic_Username, login);
            phone.Type(StringResources.Generic_Password, password);
            phone.Tap(StringResources.Generic_SignIn);
        }

        /// <summary>Types the PIN, then again to confirm.</summary>
        public static void CreatePin(Phone phone, string pin)
        {
            phone.WaitForPage("CreateTokenView");
            phone.Type("entry", pin);
            // The same entry takes both rounds. Waiting for the confirm status between them keeps
            // the second PIN from being typed while the first round is still showing.
            phone.WaitFor(s => s.Text.Contains(StringResources.CreateTokenView_ConfirmPinStatus));
            phone.Type("entry", pin);
        }

        /// <summary>Signs in on a fresh install, creates the PIN 1234 and taps the permissions prompt, which leads to the profile settings.</summary>
        public static void ToProfileSettings(Phone phone, string login)
        {
            // Creates PIN 1234 and always waits for the permissions page. Activate notes that this
            // page goes on by itself once StorageWrite is granted, so callers clear
            // GrantedPermissions first.
            SignIn(phone, login);
            phone.WaitForPage("ActivationStepsView");
            phone.Tap(StringResources.Generic_Start);
            CreatePin(phone, "1234");
            phone.WaitForPage("PermissionRequestsView");
            phone.Tap(StringResources.PermissionRequestsView_PromptLabel);
        }

        /// <summary>
        /// False when there is no Continue target, or when its element is not a VisualElement that
        /// is enabled.
        /// </summary>
        public static bool ContinueEnabled(ScreenShot s) =>
            s.Find(StringResources.Generic_Continue)?.Element is Xamarin.Forms.VisualElement { IsEnabled: true };

        /// <summary>Opens the picker of a tile (0 = client, last = division) until it offers the option, and picks it.</summary>
        public static void Pick(Phone phone, bool division, string option)
        {
            // The predicate both checks and acts. While no dialog shows and ProfileSettingsView
            // has loaded its tiles, it taps the first tile (client) or the last (division) on each
            // screenshot. It returns true only once a dialog offers the option as a dialog button,
            // so a picker whose list does not yet hold the option keeps the wait going.
            phone.WaitFor(s =>
            {
                if (s.HasDialog)
                    return s.Find(option)?.Kind == TargetKind.DialogButton;
                var tiles = s.Targets.Where(t => t.Kind == TargetKind.Tile).ToList();
                if (s.Page?.GetType().Name == "ProfileSettingsView" && !s.Text.Contains("(loading") && tiles.Count > 0)
                    phone.Tap((division ? tiles.Last() : tiles[0]).Number.ToString());
                return false;
            });
            // Passing StringResources.Generic_Cancel as the option cancels the picker instead of
            // choosing an entry; one of the tests does this.
            phone.Tap(option);
        }

        /// <summary>
        /// Activates this fresh phone for the login (the PIN given, or skipped when null; permissions granted)
        /// in the division given, by default that of the login's first employment on the server; ends on Home.
        /// </summary>
        public static ScreenShot Activate(Phone phone, ServerFixture server, string login, string division = null, string pin = "1234")
        {
            string client;
            int clients;
            // With division null, the first division across all clients in which the user has an
            // employment is taken; otherwise the first one with that name. First throws when
            // nothing matches. The resolved division name and the name of the client that owns it
            // drive the pickers below.
            lock (server.State)
            {
                var user = server.State.UserByLogin(login);
                // The user's client count decides whether the client picker must be used at all.
                clients = user.Clients.Count;
                var d = server.State.Clients.SelectMany(c => c.Divisions)
                    .First(x => division == null ? user.Employments.Any(e => e.DivisionGuid == x.GlobalIdentification) : x.DivisionName == division);
                division = d.DivisionName;
                client = server.State.Clients.First(c => c.Divisions.Contains(d)).Name;
            }
            SignIn(phone, login);
            phone.WaitForPage("ActivationStepsView");
            phone.Tap(StringResources.Generic_Start);
            // A null pin takes the skip path instead: tap Skip, then answer Yes on the
            // confirmation dialog, so no token is made.
            if (pin != null)
                CreatePin(phone, pin);
            else
            {
                phone.WaitForPage("CreateTokenView");
                phone.Tap(StringResources.CreateTokenView_SkipButtonText);
                phone.WaitForDialog(StringResources.CreateTokenView_SkipGeneratingPromptMessage);
                phone.Tap(StringResources.Generic_Yes);
            }
            bool granted;
            // Read under the same lock the tests use when clearing the set.
            lock (DeviceStandIn.GrantedPermissions) granted = DeviceStandIn.GrantedPermissions.Contains("StorageWrite");
            if (!granted) // else the permissions page goes on by itself
            {
                phone.WaitForPage("PermissionRequestsView");
                phone.Tap(StringResources.PermissionRequestsView_PromptLabel);
            }
            // With more than one client the client tile must be picked. With one, the app fills it
            // in, and the wait only confirms that the tile shows that client's name.
            if (clients > 1)
                Pick(phone, false, client);
            else // chosen by itself
                phone.WaitFor(s => s.Page?.GetType().Name == "ProfileSettingsView" && s.Find(client)?.Kind == TargetKind.Tile);
            Pick(phone, true, division);
            // Continue must be enabled before the tap, because tapping a disabled target throws
            // InvalidOperationException, as the sign-in and save tests below show.
            phone.WaitFor(s => s.Page?.GetType().Name == "ProfileSettingsView"
                && ContinueEnabled(s));
            phone.Tap(StringResources.Generic_Continue);
            phone.WaitForPage("ActivationSuccessView");
            phone.Tap(StringResources.ActivationSuccessView_ContinueButtonText);
            // Home has loaded its tiles (or told why not): no call of the app is left running
            return phone.WaitFor(s => s.Page?.GetType().Name == "HomeView" && !s.Text.Contains("(loading")
                && (s.HasDialog || s.Targets.Count(t => t.Kind == TargetKind.Tile) > 1));
        }
    }

    /// <summary>Activating the app on a device.</summary>
    public class ActivationTests
    {
        /// <summary>
        /// Signing in alone creates a server session for the employee and stores the login name in
        /// Preferences before any PIN exists.
        /// </summary>
        [Fact]
        public void SigningInWithThePortalAccountShowsTheActivationSteps()
        {
            using var server = new ServerFixture();
            using var phone = ActivationSteps.NewPhone(server);

            ActivationSteps.SignIn(phone, Seeded.Employee);

            var shot = phone.WaitForPage("ActivationStepsView");
            Assert.Contains(StringResources.ActivationStepsView_StepsOverviewText, shot.Text);
            lock (server.State)
                Assert.Contains(server.State.Sessions.Values, s => s.UserGuid == Seeded.EmployeeUserGuid);
            Assert.Equal(Seeded.Employee, Preferences.Get("LoginName", null));
        }

        [Fact]
        public void EmptyPasswordKeepsSignInDisabledAndAWrongOneShowsInvalidPassword()
        {
            using var server = new ServerFixture();
            using var phone = ActivationSteps.NewPhone(server);
            phone.WaitForPage("ActivationLoginView");

            phone.Type(StringResources.Generic_Username, Seeded.Employee);
            // Sign in stays disabled while the password is empty: the tap throws, and the screen
            // text marks the button "(disabled)".
            Assert.Throws<InvalidOperationException>(() => phone.Tap(StringResources.Generic_SignIn));
            Assert.Contains("(disabled)", phone.Screen.Text);

            phone.Type(StringResources.Generic_Password, "wrong");
            phone.Tap(StringResources.Generic_SignIn);
            var shot = phone.WaitForDialog(StringResources.AuthenticationStatus_InvalidPassword);
            Assert.Contains(StringResources.Generic_SignInError, shot.Text);
            phone.Tap(StringResources.Generic_Ok);
            phone.WaitForPage("ActivationLoginView");
            lock (server.State)
            {
                // The wrong password is counted once against the user on the server, and no
                // session is opened.
                Assert.Equal(1, server.State.UserByLogin(Seeded.Employee).FailedLogins);
                Assert.Empty(server.State.Sessions);
            }
        }

        [Fact]
        public void ConfirmedPinGetsATokenFromTheServerThatTheAppKeeps()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            using var phone = ActivationSteps.NewPhone(server);
            ActivationSteps.SignIn(phone, Seeded.Employee);
            phone.WaitForPage("ActivationStepsView");
            phone.Tap(StringResources.Generic_Start);

            ActivationSteps.CreatePin(phone, "2468");

            phone.WaitForPage("PermissionRequestsView");
            // Exactly one token exists for the employee. The app keeps its global id under "Token"
            // and the PIN as typed under "Pin" in SecureStorage.
            var token = Assert.Single(server.State.Tokens);
            Assert.Equal(Seeded.EmployeeUserGuid, token.UserGuid);
            Assert.Equal(token.AuthenticationTokenGlobalId.ToString(), SecureStorage.GetAsync("Token").Result);
            Assert.Equal("2468", SecureStorage.GetAsync("Pin").Result);
        }

        [Fact]
        public void BadPinIsClearedDifferentPinsStartOverAndSkipGoesOnWithoutToken()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            using var phone = ActivationSteps.NewPhone(server);
            ActivationSteps.SignIn(phone, Seeded.Employee);
            phone.WaitForPage("ActivationStepsView");
            phone.Tap(StringResources.Generic_Start);
            phone.WaitForPage("CreateTokenView");

            // "12a4" contains a letter, so the PIN is rejected; after OK the entry is emptied.
            phone.Type("entry", "12a4");
            phone.WaitForDialog(StringResources.Generic_PinValidationError);
            phone.Tap(StringResources.Generic_Ok);
            Assert.Equal("", (string)phone.WaitForPage("CreateTokenView").Find("entry").Element.GetValue(Xamarin.Forms.Entry.TextProperty));

            phone.Type("entry", "1234");
            phone.WaitFor(s => s.Text.Contains(StringResources.CreateTokenView_ConfirmPinStatus));
            // A second PIN that differs sends the page back to the create status, not to confirm,
            // so the user starts over.
            phone.Type("entry", "5678");
            phone.WaitForDialog(StringResources.CreateTokenView_PinsDontMatchError);
            phone.Tap(StringResources.Generic_Ok);
            Assert.Contains(StringResources.CreateTokenView_CreatePinStatus, phone.WaitForPage("CreateTokenView").Text);

            // Skipping after that leaves no token on the server and nothing under "Token" in
            // SecureStorage.
            phone.Tap(StringResources.CreateTokenView_SkipButtonText);
            phone.WaitForDialog(StringResources.CreateTokenView_SkipGeneratingPromptMessage);
            phone.Tap(StringResources.Generic_Yes);
            phone.WaitForPage("PermissionRequestsView");
            Assert.Empty(server.State.Tokens);
            Assert.Null(SecureStorage.GetAsync("Token").Result);
        }

        [Fact]
        public void DenyingThePermissionsStillContinuesToTheProfileSettings()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            // The refusal is process-wide, so the finally block removes it to keep it from
            // reaching later tests.
            DeviceStandIn.RefusedPermissions.Add("StorageWrite");
            try
            {
                using var phone = ActivationSteps.NewPhone(server);
                ActivationSteps.ToProfileSettings(phone, Seeded.Employee);

                // Picking a division here shows the profile settings still work after the
                // permission was refused.
                ActivationSteps.Pick(phone, true, "North Clinic"); // the profile settings work on
                Assert.DoesNotContain("StorageWrite", DeviceStandIn.GrantedPermissions);
            }
            finally
            {
                DeviceStandIn.RefusedPermissions.Clear();
            }
        }

        [Fact]
        public void GrantingAndChoosingTheDivisionRegistersTheDeviceSendsTheTokenAndOpensHome()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            using var phone = ActivationSteps.NewPhone(server);

            // With no division given, Activate resolves the employee's first employment, which the
            // assertions expect to be North Clinic of Northwind Care.
            var home = ActivationSteps.Activate(phone, server, Seeded.Employee);

            Assert.Contains("Emma Employee", home.Text);
            Assert.Contains("StorageWrite", DeviceStandIn.GrantedPermissions);
            Assert.Equal("North Clinic", Preferences.Get("DivisionName", null));
            Assert.Equal("Northwind Care", Preferences.Get("ClientName", null));
            lock (server.State)
            {
                // Choosing the division and tapping Continue registers exactly one device, active,
                // for the employee and the client, with the device id also kept in Preferences.
                // Its notification token equals the Firebase plugin's current token.
                var device = Assert.Single(server.State.Devices);
                Assert.Equal(device.MobileDeviceGlobalId.ToString(), Preferences.Get("DeviceGlobalId", null));
                Assert.Equal(Seeded.NorthwindCare, device.ClientsGlobalId);
                Assert.Equal(Seeded.EmployeeUserGuid, device.UserGlobalId);
                Assert.Equal("emma.employee", device.DeviceName);
                Assert.Equal((int)Lorvavan.Mobile.Models.Api.OsType.Android, device.OsType);
                Assert.True(device.IsActive);
                Assert.False(string.IsNullOrEmpty(device.NotificationToken));
                Assert.Equal(CrossFirebasePushNotification.Current.Token, device.NotificationToken);
            }
        }

        [Fact]
        public void SaveWaitsForAllThreeChoicesAndACancelledPickerKeepsTheChoice()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            using var phone = ActivationSteps.NewPhone(server);
            ActivationSteps.ToProfileSettings(phone, Seeded.Employee);
            // Waits until the single client has been filled in and loading has finished before
            // checking Continue.
            phone.WaitFor(s => s.Page?.GetType().Name == "ProfileSettingsView" && s.Find("Northwind Care") != null && !s.Text.Contains("(loading"));

            // With the client set but no division yet, Continue is disabled, so the tap throws.
            Assert.Throws<InvalidOperationException>(() => phone.Tap(StringResources.Generic_Continue)); // no division yet
            ActivationSteps.Pick(phone, true, "North Clinic");
            phone.WaitFor(s => !s.HasDialog && ActivationSteps.ContinueEnabled(s));

            // Cancelling the division picker keeps North Clinic chosen and Continue enabled. No
            // device exists because Continue was never tapped.
            ActivationSteps.Pick(phone, true, StringResources.Generic_Cancel);
            var shot = phone.WaitForPage("ProfileSettingsView");
            Assert.NotNull(shot.Find("North Clinic"));
            Assert.True(((Xamarin.Forms.VisualElement)shot.Find(StringResources.Generic_Continue).Element).IsEnabled);
            Assert.Empty(server.State.Devices);
        }

        [Fact]
        public void ChoosingAnotherClientWaitsForADivisionOfThatClient()
        {
            using var server = new ServerFixture();
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); // a fresh install
            using var phone = ActivationSteps.NewPhone(server);
            // The admin login has more than one client, so the client tile opens a picker.
            ActivationSteps.ToProfileSettings(phone, Seeded.Admin);

            ActivationSteps.Pick(phone, false, "Southwind Retail"); // its only domain and division are chosen by themselves
            phone.WaitFor(s => !s.HasDialog && s.Find("Store 12") != null && ActivationSteps.ContinueEnabled(s));
            ActivationSteps.Pick(phone, false, "Northwind Care");
            // Going back to Northwind Care drops the Southwind division, so Store 12 disappears
            // and Continue turns disabled again; nothing is registered.
            phone.WaitFor(s => !s.HasDialog && !s.Text.Contains("(loading") && s.Find("Store 12") == null && !ActivationSteps.ContinueEnabled(s));
            Assert.Empty(server.State.Devices);
        }
    }
}
