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
    /// <summary>Steps of the schedule and time entry tests: activating a fresh phone to Home, and reading punch buttons.</summary>
    public static class SchedulesSteps
    {
        /// <summary>A freshly installed app, activated through its screens (PIN skipped) for the division; ends on Home.</summary>
        public static Phone ActivateToHome(ServerFixture server, string login, string division)
        {
            var phone = ActivationSteps.NewPhone(server);
            // Passing pin: null is what takes the activation through without a PIN step.
            ActivationSteps.Activate(phone, server, login, division, pin: null);
            return phone;
        }

        /// <summary>Waits until the key can be tapped (shown, enabled, nothing loading), then taps it.</summary>
        public static void Press(Phone phone, string key)
        {
            // The conditions are ordered so that Find must succeed before IsDisabled runs, because
            // IsDisabled reads the target's number. The "(loading" check keeps a tap from landing
            // while a request is still in flight.
            phone.WaitFor(s => s.Find(key) != null && !s.Text.Contains("(loading") && !IsDisabled(s, key));
            phone.Tap(key);
        }

        /// <summary>Taps the tile (not the list item) whose text contains each of the given texts.</summary>
        public static void TapTile(Phone phone, params string[] texts)
        {
            // A target matches only if it is a tile and its label contains every given text as a
            // substring, so a list item with the same words is ignored.
            bool Shows(Target t) => t.Kind == TargetKind.Tile && texts.All(t.Label.Contains);
            // WaitFor returns the screenshot that satisfied the predicate, so the tile is taken
            // from the screen on which it was seen and not from a later one.
            Target tile = phone.WaitFor(s => s.Targets.Any(Shows)).Targets.First(Shows);
            // Targets are tapped by their number as text, which singles out this tile even when
            // another element carries the same label.
            phone.Tap(tile.Number.ToString());
        }

        /// <summary>Taps Start shift while the phone has lost its location, waits until the screen tells, and dismisses it with OK.</summary>
        public static void StartShiftWithoutLocation(Phone phone, Func<ScreenShot, bool> told)
        {
            // DeviceStandIn.Position is static and shared by every test, so it is saved here and
            // put back in the finally block even if a wait throws.
            Location position = DeviceStandIn.Position;
            try
            {
                DeviceStandIn.Position = null; // the phone loses its location
                phone.Tap("icon | Start shift");
                phone.WaitFor(told);
                Press(phone, StringResources.Generic_Ok);
            }
            finally { DeviceStandIn.Position = position; }
        }

        /// <summary>True when the target (a punch tile: its button, on the next line) is shown disabled.</summary>
        public static bool IsDisabled(ScreenShot shot, string key)
        {
            Target t = shot.Find(key);
            // The screen text lists each target on a line tagged "[number] ", and disabled
            // elements carry "(disabled)" on their line.
            string[] lines = shot.Text.Split('\n');
            int i = Array.FindIndex(lines, l => l.Contains("[" + t.Number + "] "));
            // Indent counts leading whitespace; a line starting with four spaces gives 4.
            int Indent(string line) => line.Length - line.TrimStart().Length;
            // A tile's own line may not show the flag, because its button sits on the next line,
            // indented deeper. For a tile line at indent 2, a following line at indent 4 with
            // "(disabled)" counts; the same line at indent 2 is a sibling and does not.
            return lines[i].Contains("(disabled)")
                || (t.Kind == TargetKind.Tile && i + 1 < lines.Length && Indent(lines[i + 1]) > Indent(lines[i]) && lines[i + 1].Contains("(disabled)"));
        }

        /// <summary>Answers the pending-punch prompts: Yes, the date when asked, then the time.</summary>
        public static void AnswerPendingTime(Phone phone, DateTime time)
        {
            // Yes accepts the prompt about the missing punch, after which the app asks for one or
            // two answer fields.
            Press(phone, StringResources.Generic_Yes);
            // The first answer field decides the path: if a date is asked for, the date goes in
            // first and the time field is awaited; otherwise the time is typed at once.
            ScreenShot shot = phone.WaitFor(s => s.Find("answer (") != null);
            if (shot.Find("answer (date") != null)
            {
                phone.Type("answer (date", time.ToString("yyyy-MM-dd"));
                phone.WaitFor(s => s.Find("answer (time") != null);
            }
            // The time is typed in 24-hour form, so 9:05 pm goes in as 21:05.
            phone.Type("answer (time", time.ToString("HH:mm"));
        }
    }

    /// <summary>
    /// xUnit creates one instance per test and calls Dispose after it, so the cleanup below runs
    /// after every test in this class.
    /// </summary>
    public class SchedulesTests : IDisposable
    {
        /// <summary>
        /// Granted permissions live on the static DeviceStandIn and would otherwise carry into the
        /// next test; the set is locked while it is cleared.
        /// </summary>
        public void Dispose() { lock (DeviceStandIn.GrantedPermissions) DeviceStandIn.GrantedPermissions.Clear(); } // the next test's phone is a new install

        static Srv.MySchedule Shift(ServerFixture server, Guid guid)
        {
            // Single throws unless exactly one schedule has the guid.
            lock (server.State) return server.State.Schedules.Single(x => x.GlobalIdentification == guid);
        }

        /// <summary>Taps the shift's row by its date with its start and end times (the seed's running shift starts on yesterday's date after midnight).</summary>
        static void TapShift(Phone phone, Srv.MySchedule shift) =>
            SchedulesSteps.TapTile(phone, $"| {shift.StartTime:d} | ", $"| {shift.StartTime:H:mm} | - | {shift.EndTime:H:mm}");

        /// <summary>
        /// Leaves the caller on the details page of the given shift, opened by the seeded employee
        /// in North Clinic.
        /// </summary>
        static Phone OpenShift(ServerFixture server, Guid guid)
        {
            Phone phone = SchedulesSteps.ActivateToHome(server, Seeded.Employee, "North Clinic");
            SchedulesSteps.Press(phone, "My schedules");
            Srv.MySchedule shift = Shift(server, guid);
            TapShift(phone, shift);
            // The page type alone could match a details page that is still showing another shift,
            // so the long start date ties the wait to this shift.
            phone.WaitFor(s => s.Page?.GetType().Name == "MyScheduleDetailsView" && s.Text.Contains($"{shift.StartTime:D}"));
            return phone;
        }

        [Fact]
        public void MySchedulesListsTheShiftsAndAPunchInOnTheOpenedShiftIsRecorded()
        {
            using var server = new ServerFixture();
            using Phone phone = SchedulesSteps.ActivateToHome(server, Seeded.Employee, "North Clinic");
            SchedulesSteps.Press(phone, "My schedules");
            Srv.MySchedule shift = Shift(server, Seeded.CurrentShift);
            // The list rows fill in after the list loads, so the wait is for the earlier punches;
            // the asserts below read this same screenshot.
            ScreenShot list = phone.WaitFor(s => s.Text.Contains(" | 8:58 | 17:03")); // yesterday's punches
            // The running shift's row starts with "Action" and the shift two days ahead starts
            // with "VIEW". The exact pipe-separated layout, including the trailing quote, is part
            // of what is checked.
            Assert.Contains($"Action | {shift.StartTime:d} | Nurse | T | 120 Harbour Street | , | Springfield | {shift.StartTime:H:mm} | - | {shift.EndTime:H:mm}\"", list.Text);
            Assert.Contains("VIEW | " + DateTime.Today.AddDays(2).ToString("d") + " | Nurse | P |", list.Text);

            TapShift(phone, shift);
            phone.WaitFor(s => s.Text.Contains("120 Harbour Street Suite 4 Springfield, IL 62701"));
            SchedulesSteps.Press(phone, "icon | Start shift");
            // Start shift turning disabled is the sign that the punch went through and the page
            // refreshed.
            ScreenShot details = phone.WaitFor(s => SchedulesSteps.IsDisabled(s, "icon | Start shift"));

            Srv.PunchRecord punch;
            lock (server.State)
            {
                Assert.Equal(Srv.ScheduleState.SignedIn, shift.ConfirmationState);
                punch = Assert.Single(server.State.Punches);
                Assert.Equal(("StartShift", Seeded.CurrentShift), (punch.Action, punch.TargetGuid));
                Assert.Equal((DeviceStandIn.Position.Latitude, DeviceStandIn.Position.Longitude), (punch.Latitude, punch.Longitude));
                Assert.Contains(server.State.Devices, d => d.MobileDeviceGlobalId == punch.MobileDeviceGuid);
            }
            // The punch time stands alone on its own line in H:mm form, for example 9:07 and not
            // 09:07.
            Assert.Contains($"\n{punch.Time:H:mm}\n", details.Text);
            SchedulesSteps.Press(phone, "icon | Start meal"); // within a minute of the punch-in
            phone.WaitFor(s => s.Text.Contains(StringResources.MyScheduleDetailsView_CooldownAlertMessage));
            SchedulesSteps.Press(phone, StringResources.Generic_Ok);
            // There is still only one punch, because the cooldown message kept the meal punch from
            // reaching the server.
            lock (server.State) Assert.Single(server.State.Punches);

            SchedulesSteps.Press(phone, "Map");
            phone.WaitFor(s => DeviceStandIn.Requests.Contains("map opened at 120 Harbour Street, Springfield, IL 62701"));
            phone.Do(system => Commands.Back(system));
            // Back on the list, the shift's row shows its end time, the In and Out headings, the
            // new punch-in time and no punch-out.
            phone.WaitFor(s => s.Text.Contains($"{shift.EndTime:H:mm} | In | Out | {punch.Time:H:mm} | -\""));
        }

        [Fact]
        public void PunchesOnAShiftSendThePhonePositionAndAForgottenMealEndIsAskedFor()
        {
            using var server = new ServerFixture();
            DateTime clock = DateTime.Now.AddMinutes(-40); // the server's time moves on as the test says; punches are older than the app's one-minute cooldown
            // The server reads the clock through this closure, so each later assignment to clock
            // changes the time the server stamps.
            server.State.Clock = () => clock;
            using Phone phone = OpenShift(server, Seeded.CurrentShift);
            Srv.MySchedule shift = Shift(server, Seeded.CurrentShift);
            // Each punch waits until the server's schedule state reaches the expected value and
            // the screen has no dialog or loading. It then moves the clock five minutes on, so the
            // next punch falls outside the cooldown.
            void Punch(string tile, Srv.ScheduleState state)
            {
                SchedulesSteps.Press(phone, tile);
                phone.WaitFor(s => { lock (server.State) return shift.ConfirmationState == state && !s.HasDialog && !s.Text.Contains("(loading"); });
                clock = clock.AddMinutes(5);
            }

            Punch("icon | Start shift", Srv.ScheduleState.SignedIn);
            Punch("icon | Start meal", Srv.ScheduleState.MealStarted);
            SchedulesSteps.Press(phone, "icon | Start break"); // the meal was never ended: the app asks for its end first
            phone.WaitFor(s => s.Text.Contains(StringResources.Tlm_PendingMealEndRequiredMessage));
            // The clock starts at T; the shift starts at T, the meal at T+5, and Start break is
            // tapped at T+10. The meal end T+8 therefore falls between the meal start and now.
            DateTime mealEnd = clock.AddMinutes(-2);
            SchedulesSteps.AnswerPendingTime(phone, mealEnd);
            // This wait does not go through Punch, so the clock is moved on by hand on the next
            // line.
            phone.WaitFor(s => { lock (server.State) return shift.ConfirmationState == Srv.ScheduleState.BreakStarted; });
            clock = clock.AddMinutes(5);
            Punch("icon | End break", Srv.ScheduleState.SignedIn);
            SchedulesSteps.Press(phone, "Add break");
            phone.WaitFor(s => s.Text.Contains("Breaks: 2"));
            Punch("icon | End shift", Srv.ScheduleState.SignedOut);

            // Once the shift has ended, both End shift and Start meal must be disabled.
            ScreenShot shot = phone.WaitFor(s => SchedulesSteps.IsDisabled(s, "icon | End shift") && SchedulesSteps.IsDisabled(s, "icon | Start meal"));
            lock (server.State)
            {
                // The recorded actions follow the taps, with the answered meal end stored before
                // the break and marked as pending.
                Assert.Equal(new[] { "StartShift", "StartMeal", "EndMeal (pending)", "StartBreak", "EndBreak", "EndShift" },
                    server.State.Punches.Select(p => p.Action));
                Assert.All(server.State.Punches, p => Assert.Equal((DeviceStandIn.Position.Latitude, DeviceStandIn.Position.Longitude), (p.Latitude, p.Longitude)));
                // The times are compared to the minute, because the typed answer holds only hours
                // and minutes.
                Assert.Equal(mealEnd.ToString("yyyy-MM-dd HH:mm"), shift.MealEndTime?.ToString("yyyy-MM-dd HH:mm"));
                // Replacing " | " and quotes with newlines puts each field on its own line, so
                // 9:15 matches only as a whole field and not inside 19:15.
                foreach (DateTime? t in new[] { shift.PunchInTime, shift.PunchOutTime, shift.MealStartTime, shift.MealEndTime, shift.Breaks[0].StartTime, shift.Breaks[0].EndTime })
                    Assert.Contains($"\n{t:H:mm}\n", shot.Text.Replace(" | ", "\n").Replace("\"", "\n"));
            }
        }

        [Fact]
        public void APunchOutsideItsWindowIsDisabledAndWithoutALocationTheLocationMessageShows()
        {
            using var server = new ServerFixture();
            using Phone phone = OpenShift(server, Guid.Parse("5c000000-0000-4000-8000-000000000002")); // tomorrow's shift
            ScreenShot shot = phone.WaitFor(s => s.Text.Contains("120 Harbour Street Suite 4"));
            // Outside its punch window, the shift shows both Start shift and End shift disabled.
            Assert.True(SchedulesSteps.IsDisabled(shot, "icon | Start shift"));
            Assert.True(SchedulesSteps.IsDisabled(shot, "icon | End shift"));

            phone.Do(system => Commands.Back(system));
            Srv.MySchedule current = Shift(server, Seeded.CurrentShift);
            TapShift(phone, current);
            // Start shift must be enabled first, so that the later refusal comes from the missing
            // location and not from the window.
            phone.WaitFor(s => s.Text.Contains($"{current.StartTime:D}") && !SchedulesSteps.IsDisabled(s, "icon | Start shift"));
            SchedulesSteps.StartShiftWithoutLocation(phone, s => s.Text.Contains(StringResources.Tlm_LocationNullDialogMessage) && s.Text.Contains(StringResources.Tlm_GpsError));
            // The server holds no punch when the location is missing.
            lock (server.State) Assert.Empty(server.State.Punches);
        }

        [Fact]
        public void AskingToDropAShiftAndCancellingTheRequestIsRecorded()
        {
            using var server = new ServerFixture();
            Guid tomorrow = Guid.Parse("5c000000-0000-4000-8000-000000000002");
            using Phone phone = OpenShift(server, tomorrow);
            Srv.MySchedule shift = Shift(server, tomorrow);

            SchedulesSteps.Press(phone, StringResources.Tlm_CreateShiftRemovalRequestButtonText);
            SchedulesSteps.Press(phone, StringResources.Generic_Yes);
            phone.WaitFor(s => s.Text.Contains(StringResources.Tlm_ShiftRemovalRequestConfirmationMessageText));
            // The server marks the request as pending once the confirmation message shows.
            lock (server.State) Assert.True(shift.HasPendingShiftRemovalRequest);
            SchedulesSteps.Press(phone, StringResources.Generic_Ok);
            phone.WaitFor(s => s.Find(StringResources.Tlm_CancelShiftRemovalRequestButtonText) != null);
            // Before going back, the cancel button shows that the page switched to the pending
            // request.
            phone.Do(system => Commands.Back(system)); // opened again, the shift comes from the server: none can be asked for while one is pending
            TapShift(phone, shift);
            ScreenShot pending = phone.WaitFor(s => s.Page?.GetType().Name == "MyScheduleDetailsView" && s.Find(StringResources.Tlm_CancelShiftRemovalRequestButtonText) != null && !s.Text.Contains("(loading"));
            // While a removal request is pending, the create button is absent.
            Assert.Null(pending.Find(StringResources.Tlm_CreateShiftRemovalRequestButtonText));

            SchedulesSteps.Press(phone, StringResources.Tlm_CancelShiftRemovalRequestButtonText);
            SchedulesSteps.Press(phone, StringResources.Generic_Yes);
            phone.WaitFor(s => s.Text.Contains(StringResources.Tlm_CancelShiftRemovalRequestConfirmationMessageText));
            SchedulesSteps.Press(phone, StringResources.Generic_Ok);
            // The cancel is finished when the dialog is gone and the cancel button has
            // disappeared.
            phone.WaitFor(s => !s.HasDialog && s.Find(StringResources.Tlm_CancelShiftRemovalRequestButtonText) == null);
            lock (server.State) Assert.False(shift.HasPendingShiftRemovalRequest);
        }
    }
}
