/*
 * Unit tests for the punch, shift-offer, password, PIN and email validators and for
 * ServerSelector, with no screens involved. Shift builds a schedule whose punch windows are open
 * right now, and each test moves a single time or state to push one case out of range. The nested
 * Phone answers the platform and build questions as an Android phone in the beta configuration, so
 * ServerSelector falls back to its beta defaults. NewSelector points DeviceStandIn.Folder at a new
 * temporary folder, so preferences from one test are not seen by the next.
 */
using System;
using System.IO;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.BusinessLogic;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Bcl.Xamarin.Preferences;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Essentials;
using Platform = Lorvavan.Mobile.Bcl.Xamarin.PlatformServices.Platform;
using Xunit;

namespace Lorvavan.Tests
{
    public class BackendTests
    {
        /// <summary>
        /// xUnit builds a new BackendTests instance for each test, so each test gets its own
        /// validator.
        /// </summary>
        readonly SchedulePunchValidator schedules = new SchedulePunchValidator();

        // A shift running now, with both punch windows open now.
        static ObservableMySchedule Shift(ScheduleConfirmationState state)
        {
            // Every time is taken from one now: the shift runs from 1 hour ago to 7 hours ahead,
            // punch-in is open from -1.25 h to +1 h, and punch-out from -1 h to +8 h. Meal and
            // breaks are enabled, with one break that has no times yet.
            var now = DateTime.Now;
            return new ObservableMySchedule
            {
                ConfirmationState = state, StartTime = now.AddHours(-1), EndTime = now.AddHours(7),
                PunchInAllowTimeFront = now.AddHours(-1.25), PunchInAllowTimeEnd = now.AddHours(1),
                PunchOutAllowTimeFront = now.AddHours(-1), PunchOutAllowTimeEnd = now.AddHours(8),
                IsMealEnabled = true, IsBreakEnabled = true,
                Breaks = new System.Collections.ObjectModel.ObservableCollection<ObservableBreak> { new ObservableBreak() }
            };
        }

        [Fact]
        public void PunchInOnlyBeforeSigningInAndInsideItsWindow()
        {
            var late = Shift(ScheduleConfirmationState.NotSignedIn);
            // Closing the punch-in window a minute ago is enough to refuse punch-in, even though
            // the shift is still running.
            late.PunchInAllowTimeEnd = DateTime.Now.AddMinutes(-1);

            Assert.True(schedules.CanPunchIn(Shift(ScheduleConfirmationState.NotSignedIn)));
            // An already signed-in shift cannot punch in again, even inside the window.
            Assert.False(schedules.CanPunchIn(Shift(ScheduleConfirmationState.SignedIn)));
            Assert.False(schedules.CanPunchIn(late));
        }

        [Fact]
        public void PunchOutUntilSignedOutAndInsideItsWindow()
        {
            var early = Shift(ScheduleConfirmationState.SignedIn);
            // Punch-out is refused while its window opens only in a minute.
            early.PunchOutAllowTimeFront = DateTime.Now.AddMinutes(1);

            Assert.True(schedules.CanPunchOut(Shift(ScheduleConfirmationState.SignedIn)));
            Assert.False(schedules.CanPunchOut(Shift(ScheduleConfirmationState.SignedOut)));
            Assert.False(schedules.CanPunchOut(early));
        }

        [Fact]
        public void MealStartsDuringTheShiftButNotAfterSignOutOrConfirmation()
        {
            var over = Shift(ScheduleConfirmationState.SignedIn);
            // Still signed in, but the shift ended a minute ago, so no meal may start.
            over.EndTime = DateTime.Now.AddMinutes(-1);

            Assert.True(schedules.CanStartMeal(Shift(ScheduleConfirmationState.SignedIn)));
            Assert.False(schedules.CanStartMeal(Shift(ScheduleConfirmationState.SignedOut)));
            Assert.False(schedules.CanStartMeal(Shift(ScheduleConfirmationState.Confirmed)));
            Assert.False(schedules.CanStartMeal(over));
        }

        [Fact]
        public void MealEndsOnceUntilSignedOut()
        {
            // A running meal, with a start time and the MealStarted state, can be ended but not
            // started again.
            var started = Shift(ScheduleConfirmationState.MealStarted);
            started.MealStartTime = DateTime.Now;
            var ended = Shift(ScheduleConfirmationState.SignedIn);
            // A meal with both times set cannot end a second time, even though the state is
            // SignedIn.
            ended.MealStartTime = ended.MealEndTime = DateTime.Now;

            Assert.True(schedules.CanEndMeal(started));
            Assert.False(schedules.CanStartMeal(started));
            Assert.False(schedules.CanEndMeal(Shift(ScheduleConfirmationState.SignedIn)));
            Assert.False(schedules.CanEndMeal(Shift(ScheduleConfirmationState.SignedOut)));
            Assert.False(schedules.CanEndMeal(ended));
        }

        [Fact]
        public void BreakRowAddedOnlyWhenEveryBreakEndedAndUnderTen()
        {
            // One break that has ended, so another may be added.
            var ended = Shift(ScheduleConfirmationState.SignedIn);
            ended.Breaks[0].StartTime = ended.Breaks[0].EndTime = DateTime.Now;
            // A break that has started but not ended blocks adding another.
            var running = Shift(ScheduleConfirmationState.SignedIn);
            running.Breaks[0].StartTime = DateTime.Now;
            var full = Shift(ScheduleConfirmationState.SignedIn);
            // The count reaches MAX_BREAK_COUNT with every break ended, so the limit alone refuses
            // the next one.
            full.Breaks = new System.Collections.ObjectModel.ObservableCollection<ObservableBreak>(
                Enumerable.Range(0, SchedulePunchValidator.MAX_BREAK_COUNT).Select(i => new ObservableBreak { StartTime = DateTime.Now, EndTime = DateTime.Now }));

            Assert.True(schedules.CanAddBreak(ended));
            Assert.False(schedules.CanAddBreak(running));
            // The default shift's single break never started, so it blocks adding a row as well.
            Assert.False(schedules.CanAddBreak(Shift(ScheduleConfirmationState.SignedIn)));
            Assert.False(schedules.CanAddBreak(full));
        }

        [Fact]
        public void BreakStartsOnceAndEndsOnceUntilSignedOut()
        {
            // A break can start only without a start time and end only with a start time and no
            // end time. A signed-out shift refuses starting one.
            var shift = Shift(ScheduleConfirmationState.SignedIn);
            var fresh = new ObservableBreak();
            var running = new ObservableBreak { StartTime = DateTime.Now };
            var done = new ObservableBreak { StartTime = DateTime.Now, EndTime = DateTime.Now };

            Assert.True(schedules.CanStartBreak(shift, fresh));
            Assert.False(schedules.CanStartBreak(shift, running));
            Assert.True(schedules.CanEndBreak(shift, running));
            Assert.False(schedules.CanEndBreak(shift, fresh));
            Assert.False(schedules.CanEndBreak(shift, done));
            Assert.False(schedules.CanStartBreak(Shift(ScheduleConfirmationState.SignedOut), fresh));
        }

        [Fact]
        public void TimeEntryPunchesFollowInOutAndMealOrder()
        {
            var timeEntries = new TimeEntryPunchValidator();
            var punchedIn = new MyTimeEntry { GlobalIdentification = Guid.NewGuid(), PunchInTime = DateTime.Now.AddHours(-2) };
            var inMeal = new MyTimeEntry { GlobalIdentification = Guid.NewGuid(), PunchInTime = DateTime.Now.AddHours(-2), MealStartTime = DateTime.Now };
            // Punched in 17 hours ago, so punch-out is refused, while an entry punched in 2 hours
            // ago is allowed; the limit lies somewhere between the two.
            var stale = new MyTimeEntry { GlobalIdentification = Guid.NewGuid(), PunchInTime = DateTime.Now.AddHours(-17) };

            // An empty MyTimeEntry, with no id and no times, counts as not punched in.
            Assert.True(timeEntries.CanPunchIn(new MyTimeEntry()));
            Assert.False(timeEntries.CanPunchIn(punchedIn));
            Assert.True(timeEntries.CanPunchOut(punchedIn));
            Assert.False(timeEntries.CanPunchOut(stale));
            Assert.True(timeEntries.CanStartMeal(punchedIn));
            Assert.False(timeEntries.CanStartMeal(inMeal));
            Assert.True(timeEntries.CanEndMeal(inMeal));
            Assert.False(timeEntries.CanEndMeal(punchedIn));
        }

        [Fact]
        public void EmployeeAnswersNewOffersAndAdminAnswersPendingOnes()
        {
            // The employee may answer only a New offer that has no response date; the admin only a
            // Pending offer that already has one. An Approved offer is closed to the admin.
            var offers = new ShiftOfferActionableValidator();

            Assert.True(offers.CanUserRespond(new ShiftOffer { Status = ShiftOfferStatus.New }));
            Assert.False(offers.CanUserRespond(new ShiftOffer { Status = ShiftOfferStatus.New, EmployeeResponseDate = DateTime.Now }));
            Assert.True(offers.CanAdminRespond(new ShiftOffer { Status = ShiftOfferStatus.Pending, EmployeeResponseDate = DateTime.Now }));
            Assert.False(offers.CanAdminRespond(new ShiftOffer { Status = ShiftOfferStatus.Pending }));
            Assert.False(offers.CanAdminRespond(new ShiftOffer { Status = ShiftOfferStatus.Approved, EmployeeResponseDate = DateTime.Now }));
        }

        [Fact]
        public void PasswordNeedsDigitCapitalLowercaseAndNoRunsAndMustChange()
        {
            // "spring2026" lacks a capital, "Springtime" a digit, and "Sppppring26" repeats a
            // letter in a run. A differing second argument fails, and so does the same value given
            // three times.
            var passwords = new PasswordValidator(new EmptyLogger());

            Assert.True(passwords.CheckIsPasswordValid("Spring2026"));
            Assert.False(passwords.CheckIsPasswordValid("spring2026"));
            Assert.False(passwords.CheckIsPasswordValid("Springtime"));
            Assert.False(passwords.CheckIsPasswordValid("Sppppring26"));
            Assert.False(passwords.CheckIsPasswordValid("Spring2026", "Spring2027"));
            Assert.False(passwords.CheckIsPasswordValid("Spring2026", "Spring2026", "Spring2026"));
        }

        [Fact]
        public void PinIsExactlyFourDigitsEnteredTwice()
        {
            // Exactly four digits: five digits or a letter fail, and a pair must match.
            var pins = new PinValidator();

            Assert.True(pins.ValidatePin("0427"));
            Assert.False(pins.ValidatePin("04271"));
            Assert.False(pins.ValidatePin("04a7"));
            Assert.False(pins.ValidatePinPair("0427", "0428"));
        }

        [Fact]
        public void EmailNeedsAtAndDottedDomain()
        {
            // The address needs an "@" and a dot in the domain; an empty string fails.
            var emails = new EmailValidator();

            Assert.True(emails.HasValidEmail("ann@example.com"));
            Assert.False(emails.HasValidEmail("ann@example"));
            Assert.False(emails.HasValidEmail(""));
        }

        /// <summary>
        /// Only the beta flag is true, and GetBuildConfiguration returns Beta, which is why the
        /// selector's Beta values are expected below.
        /// </summary>
        class Phone : IPlatformRetriever, ISimulatorDetector, IBuildConfigurationDetector
        {
            public Platform GetPlatform() => Platform.Android;
            public FormFactor GetFormFactor() => FormFactor.Phone;
            public bool IsRunningOnSimulator() => false;
            public bool IsProductionBuildConfig => false;
            public bool IsHotfixBuildConfig => false;
            public bool IsBetaBuildConfig => true;
            public bool IsAlphaBuildConfig => false;
            public bool IsDebugBuildConfig => false;
            public bool IsUiTestBuildConfig => false;
            public BuildConfiguration GetBuildConfiguration() => BuildConfiguration.Beta;
        }

        static ServerSelector NewSelector(out ConnectionInformationPreferencesReaderService stored)
        {
            // A new folder for each selector, so nothing stored earlier is found.
            DeviceStandIn.Folder = Path.Combine(Path.GetTempPath(), "lorvavan-tests-" + Guid.NewGuid().ToString("N"));
            stored = new ConnectionInformationPreferencesReaderService(new PreferencesReader());
            var phone = new Phone();
            // The same Phone object serves as platform retriever, simulator detector and build
            // configuration detector.
            return new ServerSelector(stored, new ConnectionInformationPreferencesWriterService(new PreferencesWriter()), phone, phone, phone);
        }

        [Fact]
        public void StoredHostnameWinsOverBuildServer()
        {
            var selector = NewSelector(out _);
            // The hostname is written after the selector is built and still wins, so GetServerUrl
            // reads storage when called rather than when constructed.
            new ConnectionInformationPreferencesWriterService(new PreferencesWriter()).SetHostname("http://localhost:5080");

            Assert.Equal("http://localhost:5080", selector.GetServerUrl());
        }

        [Fact]
        public void WithoutStoredHostnameBuildServerIsChosenAndStored()
        {
            // With nothing stored, the beta server URL and portal host are returned and also
            // written back, so the reader finds them afterwards.
            var selector = NewSelector(out var stored);

            Assert.Equal(selector.BetaServerUrl, selector.GetServerUrl());
            Assert.Equal(selector.BetaDefaultPortalHost, selector.GetDomainName());
            Assert.Equal(selector.BetaServerUrl, stored.GetHostname());
            Assert.Equal(selector.BetaDefaultPortalHost, stored.GetPortalHost());
        }
    }
}
