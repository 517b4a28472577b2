/*
 * Checks the profile settings screen of an activated admin: what it shows about the user and
 * permissions, changing the division and then the client, opening the phone's settings for
 * permissions, and that cancelling a picker or picking the current client changes nothing. Helpers
 * read the stored user from the app's preferences on the UI thread and the admin's session client
 * from the server's state under its lock. Each change is then checked on the screen, in the
 * phone's stored user and on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Xamarin.Essentials;
using Xunit;
using User = Lorvavan.Mobile.Models.Preferences.User;

namespace Lorvavan.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// A profile screen counts only when no dialog covers it, so a wait does not end while a
        /// picker is still open.
        /// </summary>
        static bool IsProfile(ScreenShot s) => s.Page?.GetType().Name == "ModifyProfileSettingsView" && !s.HasDialog;

        static User StoredUser(Phone phone)
        {
            User user = null;
            // The preferences service comes from the app's container, so it is resolved inside Do,
            // which runs on the phone's UI thread.
            phone.Do(_ => user = IocAdapter.Get<ILorvavanPreferencesService<User>>().Get());
            return user;
        }

        static Guid SessionClient(ServerFixture server)
        {
            // Single throws unless the admin has exactly one session on the server, whose client
            // is returned.
            lock (server.State)
                return server.State.Sessions.Values.Single(x => x.UserGuid == server.State.UserByLogin(Seeded.Admin).UserGuid).ClientGuid;
        }

        static ScreenShot OpenProfile(Phone phone)
        {
            phone.WaitFor(s => s.Page?.GetType().Name == "HomeView" && s.Find("Profile settings") != null);
            phone.Tap("Profile settings");
            // The profile is taken as loaded once the storage permission row appears.
            return phone.WaitFor(s => IsProfile(s) && s.Text.Contains("Storage (save files)"));
        }

        /// <summary>The "Change" button of a section (client, division, permissions), in the order shown.</summary>
        static string Change(ScreenShot s, int section) => s.Targets.Where(t => t.Label == "Change").ElementAt(section).Number.ToString();

        [Fact]
        public void ProfileShowsTheUserAndPermissionsAndChangesDivisionAndClient()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Admin, "Northwind Care");
            ScreenShot profile = OpenProfile(phone);
            foreach (string shown in new[] { "alex.admin", "Alex Admin", "Northwind Care", "North Clinic" })
                Assert.Contains(shown, profile.Text);
            Assert.DoesNotContain("Some permissions are not granted.", profile.Text);
            var permission = (Xamarin.Forms.StackLayout)profile.Find("Storage (save files)").Element; // granted during activation
            // The first child of the permission row must use the granted icon style from the app's
            // resources; Assert.Same requires that same style instance.
            Assert.Same(Xamarin.Forms.Application.Current.Resources["PermissionStatusGrantedIconLabelStyle"], permission.Children[0].Style);

            // Division: Field Services (time entries only, no employment there): Home loses the schedule and admin tiles.
            phone.Tap(Change(profile, 1));
            // Change index 1 is the division section; its picker opens as a dialog listing the
            // divisions.
            phone.WaitFor(s => s.Find("Field Services") != null && s.HasDialog);
            phone.Tap("Field Services");
            phone.WaitFor(s => IsProfile(s) && s.Text.Contains("Field Services"));
            // The stored user is read twice, each a fresh read of the preferences.
            Assert.Equal(("Field Services", "TimeEntryOnly"), (StoredUser(phone).DivisionName, StoredUser(phone).DivisionSchedulingType));
            phone.Tap("Home");
            ScreenShot home = phone.WaitFor(s => s.Page?.GetType().Name == "HomeView" && s.Find("My notifications") != null);
            Assert.Null(home.Find("My schedules"));
            Assert.Null(home.Find("Shift offers (admin)"));

            // Client: Southwind Retail, told to the server, then its division.
            profile = OpenProfile(phone);
            // Change index 0 is the client section.
            phone.Tap(Change(profile, 0));
            phone.WaitFor(s => s.Find("Southwind Retail") != null && s.HasDialog);
            phone.Tap("Southwind Retail");
            phone.WaitFor(s => s.Find("Store 12") != null && s.HasDialog);
            // The chosen client reaches the server's session while the division dialog is still
            // open, before any division is picked.
            Assert.Equal(Seeded.SouthwindRetail, SessionClient(server));
            phone.Tap("Store 12");
            phone.WaitFor(s => IsProfile(s) && s.Text.Contains("Southwind Retail") && s.Text.Contains("Store 12"));
            Assert.Equal((Seeded.SouthwindRetail, "Store 12"), (StoredUser(phone).ClientsGlobalId, StoredUser(phone).DivisionName));

            // Permissions: the instructions, then the phone's settings.
            phone.Tap(Change(phone.Screen, 2));
            // Index 2 is the permissions section; it shows instructions in a dialog rather than a
            // picker.
            phone.WaitFor(s => s.Text.Contains("To change permissions, open Settings") && s.HasDialog);
            // Requests are counted before OK so that only those made after it are searched for one
            // opening the phone's settings.
            int before = DeviceStandIn.Requests.Count;
            phone.Tap("OK");
            phone.WaitFor(_ => DeviceStandIn.Requests.Skip(before).Any(r => r.StartsWith("settings of")));
        }

        [Fact]
        public void CancellingAPickerOrChoosingTheCurrentClientChangesNothing()
        {
            using var server = new ServerFixture();
            using var phone = HomeSteps.ActivatedPhone(server, Seeded.Admin, "Northwind Care");
            ScreenShot profile = OpenProfile(phone);
            var requests = new List<string>();
            // From here on the server logs each request to this list; it is locked on both sides
            // since the server adds to it while the test reads it.
            server.State.Log = line => { lock (requests) requests.Add(line); };

            phone.Tap(Change(profile, 0));
            phone.WaitFor(s => s.Find("Northwind Care") != null && s.HasDialog);
            // The current client's name also appears on the profile itself, so the last target
            // with that label is tapped as the picker's entry.
            phone.Tap(phone.Screen.Targets.Last(t => t.Label == "Northwind Care").Number.ToString()); // the current client
            phone.WaitFor(IsProfile);
            phone.Tap(Change(profile, 1));
            phone.WaitFor(s => s.Find("Cancel") != null && s.HasDialog);
            phone.Tap("Cancel");
            profile = phone.WaitFor(IsProfile);

            Assert.Contains("North Clinic", profile.Text);
            // Neither the stored client and division, nor the server's session, nor the request
            // log show any change.
            Assert.Equal((Seeded.NorthwindCare, Seeded.NorthClinic), (StoredUser(phone).ClientsGlobalId, StoredUser(phone).DivisionsGlobalId));
            Assert.Equal(Seeded.NorthwindCare, SessionClient(server));
            lock (requests)
                Assert.DoesNotContain(requests, r => r.Contains("SetSelectedClient"));
        }
    }
}
