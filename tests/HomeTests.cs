/*
 * Tests the Home page of an activated device. HomeSteps walks a fresh phone through sign-in, PIN
 * or skip, permissions and the client and division pickers to the success page. HomeTests then
 * checks tiles, alert colours, bar colours, sign-out, and what pausing and resuming do. App-side
 * state (the main page, the navigation page, the REST client from IocAdapter) is read inside
 * phone.Do, while server-side checks take lock (server.State). A tile's colour is read from the
 * Button found in the target list just after the tile's label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AndroidHost;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Steps of the home tests: a fresh phone driven through activation to Home, as a user does.</summary>
    public static class HomeSteps
    {
        /// <summary>
        /// Signs login in with Seeded.Password. With a pin, the PIN is typed twice, the second time
        /// after the "Confirm your PIN" prompt; without one, it taps Skip and then Yes. When client
        /// is given, that client is picked first; division defaults to "North Clinic". It returns
        /// right after the success page's Continue, without waiting for Home.
        /// </summary>
        public static Phone ActivatedPhone(ServerFixture server, string login, string client = null, string division = "North Clinic", string pin = null)
        {
            var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });
            phone.WaitFor(s => s.Find("Sign in") != null);
            phone.Type("Username", login);
            phone.Type("Password", Seeded.Password);
            phone.Tap("Sign in");
            phone.WaitFor(s => s.Find("Start") != null);
            phone.Tap("Start");
            phone.WaitFor(s => s.Find("Skip") != null);
            if (pin != null)
            {
                phone.Type("entry", pin);
                phone.WaitFor(s => s.Text.Contains("Confirm your PIN"));
                phone.Type("entry", pin);
            }
            else
            {
                phone.Tap("Skip");
                phone.WaitFor(s => s.Find("Yes") != null);
                phone.Tap("Yes");
            }
            // The permissions page goes on by itself when the phone has granted them already.
            if (phone.WaitFor(s => s.Find("Grant permissions") != null || s.Text.Contains("Select a division")).Find("Grant permissions") != null)
                phone.Tap("Grant permissions");
            // Whether or not Grant permissions was tapped, this waits until the division page
            // shows with no dialog left.
            phone.WaitFor(s => s.Text.Contains("Select a division") && !s.HasDialog);
            if (client != null)
            {
                phone.TapUntil("Tap to select", s => s.Find(client) != null && s.HasDialog); // the client's tile
                phone.Tap(client);
            }
            // A client's only division is chosen by itself; otherwise the user picks it.
            if (phone.TapUntil("Tap to select", s => s.Find(division) != null, s => s.Find(division) != null).HasDialog)
                phone.Tap(division);
            // Continue is tapped only once it is enabled. The ?. makes a missing button count as
            // not ready instead of throwing.
            phone.WaitFor(s => s.Find("Continue")?.Element.IsEnabled() == true && !s.HasDialog);
            phone.Tap("Continue");
            // The success page also has a Continue button, so its view is checked before the
            // second tap.
            phone.WaitFor(s => s.Page?.GetType().Name == "ActivationSuccessView");
            phone.Tap("Continue");
            return phone;
        }

        /// <summary>Taps again until the screen shows the answer (a picker opens only once its list has loaded).</summary>
        public static ScreenShot TapUntil(this Phone phone, string key, Func<ScreenShot, bool> shown, Func<ScreenShot, bool> already = null)
        {
            // Each round waits for key, or for the already state, with no dialog open. If already
            // holds, it returns without tapping; for example, a client with one division already
            // shows it, so the picker is left alone. Otherwise it taps and waits for shown with
            // limit 1 for rounds 0 to 19, catching the TimeoutException to tap again. From round
            // 20 the limit is 15 and the exception is no longer caught, so it fails the test. The
            // caller reads HasDialog on the result to learn whether a picker opened.
            for (int i = 0; ; i++)
            {
                ScreenShot now = phone.WaitFor(s => (s.Find(key) != null || already?.Invoke(s) == true) && !s.HasDialog);
                if (already?.Invoke(now) == true)
                    return now;
                phone.Tap(key);
                try { return phone.WaitFor(shown, i < 20 ? 1 : 15); }
                catch (TimeoutException) when (i < 20) { }
            }
        }

        /// <summary>
        /// Cast used by the Continue check in ActivatedPhone.
        /// </summary>
        static bool IsEnabled(this Xamarin.Forms.Element e) => ((Xamarin.Forms.VisualElement)e).IsEnabled;
    }

    public class HomeTests
    {
        /// <summary>
        /// Hex strings in the #AARRGGBB form that ToHex gives. NewItemColor marks a tile with
        /// something new, PrimaryColor an ordinary tile or the user bars, and AdminColor the bars
        /// on admin pages.
        /// </summary>
        static readonly string NewItemColor = "#FFFB9826", PrimaryColor = "#FF00AAC4", AdminColor = "#FFA5A5A5";

        /// <summary>
        /// Home counts only with no dialog over it.
        /// </summary>
        static bool IsHome(ScreenShot s) => s.Page?.GetType().Name == "HomeView" && !s.HasDialog;

        /// <summary>
        /// Indexes Targets with the label's own number, which the existing note says lands on the
        /// tile's icon button.
        /// </summary>
        static string TileColor(ScreenShot s, string tile) =>
            ((Button)s.Targets[s.Find(tile).Number].Element).BackgroundColor.ToHex(); // the tile's icon button, listed after it

        /// <summary>
        /// The wait covers the admin tile and both alert colours, so the later asserts on that one
        /// screenshot do not race Home's loading.
        /// </summary>
        [Fact]
        public void HomeShowsWelcomeTheAllowedTilesWithAlertsAndTheBottomBar()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Admin, "Northwind Care");
            ScreenShot home = phone.WaitFor(s => IsHome(s) && s.Find("Shift offers (admin)") != null
                && TileColor(s, "My notifications") == NewItemColor && TileColor(s, "Shift offers (admin)") == NewItemColor);
            Assert.Contains("Welcome, Alex Admin", home.Text);
            Assert.NotNull(home.Find("AA"));
            // Tiles whose label starts with "icon | " (7 characters, cut by Substring(7)) must be
            // exactly these five, in this order.
            Assert.Equal(new[] { "My notifications", "Pay statements", "My schedules", "My shift offers", "Shift offers (admin)" },
                home.Targets.Where(t => t.Kind == TargetKind.Tile && t.Label.StartsWith("icon | ")).Select(t => t.Label.Substring(7)));
            Assert.Equal(PrimaryColor, TileColor(home, "Pay statements")); // nothing new there
            // Choosing the client during activation must have set it on the admin's one server
            // session; Single fails on zero sessions or more than one.
            lock (server.State)
                Assert.Equal(Seeded.NorthwindCare, server.State.Sessions.Values.Single(x => x.UserGuid == server.State.UserByLogin(Seeded.Admin).UserGuid).ClientGuid);

            // Each tab is followed by a wait for its page, so the next tap never lands on the page
            // being left.
            phone.Tap("My notifications");
            phone.WaitFor(s => s.Page?.GetType().Name == "MyNotificationsIndexView" && s.Text.Contains("VIEW"));
            phone.Tap("Home");
            phone.WaitFor(IsHome);
            phone.Tap("Profile settings");
            phone.WaitFor(s => s.Page?.GetType().Name == "ModifyProfileSettingsView");
        }

        /// <summary>
        /// For a client without the feature, Home shows the not-purchased dialog. After OK, no icon
        /// tiles remain, but Sign out is still there.
        /// </summary>
        [Fact]
        public void ClientWithoutMobileSelfServiceShowsNotPurchasedAndNoTiles()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Admin, "Southwind Retail", "Store 12");
            ScreenShot shot = phone.WaitFor(s => s.Page?.GetType().Name == "HomeView" && s.HasDialog);
            Assert.Contains("Mobile self service has not been purchased.", shot.Text);
            phone.Tap("OK");
            shot = phone.WaitFor(IsHome);
            Assert.DoesNotContain(shot.Targets, t => t.Label.StartsWith("icon | "));
            Assert.NotNull(shot.Find("Sign out"));
        }

        /// <summary>
        /// Activates with PIN 1234, so signing out lands on LoginTokenView. The server must drop
        /// the employee's session, and the REST client must hold no cookies for the server's URL.
        /// </summary>
        [Fact]
        public void SignOutEndsTheSessionClearsCookiesAndShowsPinLogin()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Employee, pin: "1234");
            phone.WaitFor(s => IsHome(s) && s.Find("Sign out") != null);
            lock (server.State)
                Assert.Contains(server.State.Sessions.Values, x => x.UserGuid == Seeded.EmployeeUserGuid);

            phone.Tap("Sign out");
            phone.WaitFor(s => s.Page?.GetType().Name == "LoginTokenView");
            lock (server.State)
                Assert.DoesNotContain(server.State.Sessions.Values, x => x.UserGuid == Seeded.EmployeeUserGuid);
            // Starts at -1 so the assert fails if the lambda never ran, rather than passing on a
            // default 0.
            int cookies = -1;
            phone.Do(_ =>
            {
                // Reads the private clientHandler field by reflection from the instance IocAdapter
                // returns for ILorvavanRestClient. The read runs inside phone.Do, like other
                // app-side reads.
                object client = IocAdapter.Get<ILorvavanRestClient>();
                var handler = (System.Net.Http.HttpClientHandler)typeof(Lorvavan.Mobile.Bcl.DataAccess.Rest.RestClient)
                    .GetField("clientHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
                cookies = handler.CookieContainer.GetCookies(new Uri(server.BaseUrl)).Count;
            });
            Assert.Equal(0, cookies);
        }

        /// <summary>
        /// First, during activation, a pause and resume must keep the very same steps page. Once
        /// activated, a pause must show an empty ContentPage as the main page. Resuming must then
        /// build a new Home after the app calls /Authentication/IsLoggedIn.
        /// </summary>
        [Fact]
        public void SleepShowsABlankPageResumeDecidesAgainAndSetupFlowsStay()
        {
            using var server = new ServerFixture();
            var requests = new List<string>();
            // Set before any phone exists, so every request line on this server is kept; the list
            // is locked on each add and read.
            server.State.Log = line => { lock (requests) requests.Add(line); };
            // This first phone is disposed before ActivatedPhone builds a second one on the same
            // server.
            using (var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl }))
            {
                // During activation the code's blocks keep the flow where it was.
                phone.WaitFor(s => s.Find("Sign in") != null);
                phone.Type("Username", Seeded.Employee);
                phone.Type("Password", Seeded.Password);
                phone.Tap("Sign in");
                Page steps = phone.WaitFor(s => s.Find("Start") != null).Page;
                phone.Do(system => system.Pause());
                Assert.Same(steps, CurrentPage(phone));
                phone.Do(system => system.Resume());
                Assert.Same(steps, phone.WaitFor(s => s.Find("Start") != null).Page);
            }

            using var activated = HomeSteps.ActivatedPhone(server, Seeded.Employee);
            Page home = activated.WaitFor(IsHome).Page;
            activated.Do(system => system.Pause());
            Page asleep = null;
            activated.Do(_ => asleep = Application.Current.MainPage);
            Assert.True(asleep is ContentPage blank && blank.Content == null, "no blank page while asleep");
            // Cleared after the pause, so only requests made by the resume are checked.
            lock (requests) requests.Clear();
            activated.Do(system => system.Resume());
            Assert.NotSame(home, activated.WaitFor(IsHome).Page); // the start decision ran again and chose Home
            lock (requests)
                Assert.Contains(requests, r => r.Contains("/Authentication/IsLoggedIn"));
        }

        /// <summary>
        /// The top page of the app's navigation page, read inside phone.Do; null when there is no
        /// navigation page.
        /// </summary>
        static Page CurrentPage(Phone phone)
        {
            Page page = null;
            phone.Do(_ => page = Lorvavan.Mobile.Ess.EssApp.Instance.GetNavigationPage()?.CurrentPage);
            return page;
        }

        /// <summary>
        /// Each tuple is (navigation bar, bottom bar, status bar). The bars must switch to the
        /// admin colours on an admin page and back to the user colours on Home.
        /// </summary>
        [Fact]
        public void AdminPagesGetAdminBarColoursAndUserPagesUserColours()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Admin, "Northwind Care");
            phone.WaitFor(s => IsHome(s) && s.Find("Shift offers (admin)") != null);
            Assert.Equal((PrimaryColor, PrimaryColor, "#FF007B93"), Bars(phone));

            phone.Tap("Shift offers (admin)");
            phone.WaitFor(s => s.Page?.GetType().Name == "AdminShiftOffersIndexView");
            Assert.Equal((AdminColor, AdminColor, "#FF767676"), Bars(phone));

            phone.Tap("Home");
            phone.WaitFor(IsHome);
            Assert.Equal((PrimaryColor, PrimaryColor, "#FF007B93"), Bars(phone));
        }

        /// <summary>The colours of the navigation bar, the page's bottom bar and the Android status bar.</summary>
        static (string, string, string) Bars(Phone phone)
        {
            (string, string, string) bars = default;
            phone.Do(system =>
            {
                NavigationPage nav = Lorvavan.Mobile.Ess.EssApp.Instance.GetNavigationPage();
                // The bottom bar is the first Grid on the page holding a Button labelled "Sign
                // out"; First throws if the page has none.
                Grid bottom = nav.CurrentPage.Descendants().OfType<Grid>().First(g => g.Children.OfType<Button>().Any(b => b.Text == "Sign out"));
                // The status bar colour is compared via ToString of the top activity window's
                // colour, not ToHex like the other two.
                bars = (nav.BarBackgroundColor.ToHex(), bottom.BackgroundColor.ToHex(), system.Top.Window.StatusBarColor.ToString());
            });
            return bars;
        }
    }
}
