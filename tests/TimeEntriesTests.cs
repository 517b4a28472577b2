/*
 * Drives a simulated phone against a ServerFixture through the time-entry screens, then checks
 * both the phone's screen text and what the server recorded. OpenMyTimeEntries is the shared
 * setup: it activates the phone to the home page, can restart the app on the same data folder and
 * set the PIN again, then opens the index and waits for a seeded 8:00 to 16:15 row. Server state
 * is read only under lock(server.State), and the shared DeviceStandIn.GrantedPermissions set only
 * under its own lock. Dispose empties that set after every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Localization;
using Xamarin.Essentials;
using Xunit;
using Srv = LorvavanServer;

namespace Lorvavan.Tests
{
    public class TimeEntriesTests : IDisposable
    {
        public void Dispose() { lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); } // the next test's phone is a new install

        /// <summary>
        /// Server-side employee id that the first test filters time entries by, so only the entry
        /// this test creates today for that employee matches.
        /// </summary>
        static readonly Guid TechnicianEmployee = Guid.Parse("e1000000-0000-4000-8000-000000000002");

        static Phone OpenMyTimeEntries(ServerFixture server, bool startedAgain = false)
        {
            Phone phone = SchedulesSteps.ActivateToHome(server, Seeded.TimeEntryUser, "Field Services");
            if (startedAgain) // the phone program ends and starts again on the same data folder: the granted permissions last
            {
                phone.CloseApp();
                phone.Do(system =>
                {
                    // The in-memory set is emptied before Boot, so any permission the restarted
                    // program holds has to come from the data folder it is booted on.
                    lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear();
                    // GetDirectoryName takes the parent of the current data directory, and Boot
                    // receives that folder with an empty settings dictionary.
                    system.Boot(System.IO.Path.GetDirectoryName(system.DataDirectory), new Dictionary<string, string>());
                    system.Launch();
                });
                phone.SignIn("LoginCredentialsView");
                phone.WaitForPage("ModifyTokenView");
                // The PIN is typed twice, and the second entry waits for the confirm prompt to
                // appear first.
                phone.Type("entry", "4321");
                phone.WaitFor(s => s.Text.Contains(StringResources.CreateTokenView_ConfirmPinStatus));
                phone.Type("entry", "4321");
                phone.WaitForPage("HomeView");
            }
            SchedulesSteps.Press(phone, "My time entries");
            // The page name alone is not enough, because the list may still be loading; the seeded
            // row's text shows it has data.
            phone.WaitFor(s => s.Page?.GetType().Name == "MyTimeEntriesIndexView" && s.Text.Contains("| 8:00 | 16:15"));
            return phone;
        }

        [Fact]
        public void ANewTimeEntryIsPunchedInMealAndOutWithThePhonePositionAndAnExistingOneOpens()
        {
            using var server = new ServerFixture();
            using Phone phone = OpenMyTimeEntries(server, startedAgain: true);
            SchedulesSteps.Press(phone, StringResources.MyTimeEntriesIndexView_AddNewTimeEntryButtonText);
            phone.WaitFor(s => s.Page?.GetType().Name == "MyTimeEntryDetailsView");
            foreach (string tile in new[] { "icon | Start shift", "icon | Start meal", "icon | End meal", "icon | End shift" })
                SchedulesSteps.Press(phone, tile);
            // Waiting until End shift is disabled and no loading text remains lets the server
            // record all four punches before its state is read.
            phone.WaitFor(s => SchedulesSteps.IsDisabled(s, "icon | End shift") && !s.Text.Contains("(loading"));

            Srv.MyTimeEntry entry;
            lock (server.State)
            {
                // Single throws if there is no entry, or more than one, dated after midnight today
                // for that employee.
                entry = server.State.TimeEntries.Single(x => x.EmployeeGuid == TechnicianEmployee && x.PunchInTime > DateTime.Today);
                Assert.NotNull(entry.MealStartTime);
                Assert.NotNull(entry.MealEndTime);
                // The punches must arrive in exactly this order, one per tile press.
                Assert.Equal(new[] { "StartShift", "StartMeal", "EndMeal", "EndShift" }, server.State.Punches.Select(p => p.Action));
                Assert.All(server.State.Punches, p => Assert.Equal((entry.GlobalIdentification, DeviceStandIn.Position.Latitude, DeviceStandIn.Position.Longitude), (p.TargetGuid, p.Latitude, p.Longitude)));
            }
            // H:mm prints the hour without a leading zero, for example 9:05. Newlines on both
            // sides require the time to stand on its own line.
            Assert.Contains($"\n{entry.PunchOutTime:H:mm}\n", phone.Screen.Text);

            phone.Do(system => Commands.Back(system));
            // The tile title is the short date of two days ago in the current culture.
            SchedulesSteps.TapTile(phone, DateTime.Today.AddDays(-2).ToString("d")); // an existing entry
            phone.WaitFor(s => s.Page?.GetType().Name == "MyTimeEntryDetailsView" && s.Text.Contains("\n8:00\n") && s.Text.Contains("\n16:15\n"));
        }

        [Fact]
        public void PunchOutIsDisabledOnANewEntryAPunchWithoutALocationFailsAndWithoutLocationPermissionThePageCloses()
        {
            using var server = new ServerFixture();
            using Phone phone = OpenMyTimeEntries(server);
            SchedulesSteps.Press(phone, StringResources.MyTimeEntriesIndexView_AddNewTimeEntryButtonText);
            // End shift is checked only once Start shift is enabled, so a page that is still
            // loading cannot pass the check.
            ScreenShot shot = phone.WaitFor(s => s.Page?.GetType().Name == "MyTimeEntryDetailsView" && !SchedulesSteps.IsDisabled(s, "icon | Start shift"));
            Assert.True(SchedulesSteps.IsDisabled(shot, "icon | End shift"));
            SchedulesSteps.StartShiftWithoutLocation(phone, s => s.HasDialog && s.Text.Contains(StringResources.SchedulePunchResponse_Title_PunchActionFailed));

            phone.Do(system => Commands.Back(system));
            lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Remove(nameof(Permissions.LocationWhenInUse)); // the user takes it back in the phone's settings
            SchedulesSteps.Press(phone, StringResources.MyTimeEntriesIndexView_AddNewTimeEntryButtonText);
            // With the permission gone, opening a new entry shows the error before any punch is
            // attempted.
            phone.WaitFor(s => s.Text.Contains(StringResources.Generic_PunchActionFailedNoLocationPermissionError));
            SchedulesSteps.Press(phone, StringResources.Generic_Ok);
            phone.WaitFor(s => s.Page?.GetType().Name == "MyTimeEntriesIndexView" && !s.HasDialog);
            // Neither the failed punch without a location nor the closed page may leave a punch on
            // the server.
            lock (server.State) Assert.Empty(server.State.Punches);
        }
    }
}
