using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Localization;
using Microsoft.AppCenter.Crashes;
using Plugin.FirebasePushNotification;
using Xamarin.Essentials;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Steps the system job tests share: activation through the screens, the debug menu, a release start.</summary>
    public static class SystemJobsSteps
    {
        public static Phone NewPhone(ServerFixture server) => new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });

        /// <summary>Waits until the key is on the screen and can be used, then taps it.</summary>
        public static void TapWhenReady(this Phone phone, string key)
        {
            // Ready means the target is found, is not a disabled VisualElement, and nothing is
            // loading; a target whose element is not a VisualElement counts as enabled.
            phone.WaitFor(s => s.Find(key) is Target t && t.Element is not Xamarin.Forms.VisualElement { IsEnabled: false } && !s.Text.Contains("(loading"));
            phone.Tap(key);
        }

        public static void SignIn(this Phone phone, string page)
        {
            phone.WaitForPage(page);
            phone.Type(StringResources.Generic_Password, Seeded.Password);
            phone.Tap(StringResources.Generic_SignIn);
        }

        /// <summary>The activation as the user does it for the employee (PIN or none, North Clinic), up to Home.</summary>
        public static void Activate(this Phone phone, ServerFixture server, string pin = null)
        {
            ActivationSteps.Activate(phone, server, Seeded.Employee, "North Clinic", pin);
        }

        /// <summary>Ten quick taps on the logo, then the passcode.</summary>
        public static void OpenDebugMenu(this Phone phone, string passcode)
        {
            // The tap count comes from the app's own constant, so the loop follows any change to
            // it.
            for (int i = 0; i < Lorvavan.Mobile.Ess.Constants.DebugMenuAuthentication.NUM_TAPS_REQUIRED; i++)
                phone.Tap("LorvavanMobileLogo");
            phone.WaitFor(s => s.Text.Contains("Enter Passcode:"));
            phone.Type("1", passcode);
        }

        /// <summary>The user closes the app and its process ends; started again, it is a release build when asked.</summary>
        public static void CloseApp(this Phone phone, bool releaseBuild = false)
        {
            phone.Settle();
            // Settle runs first so that no pending work is cut off when the phone is closed.
            phone.Close(); // the test goes on with the app in its own memory (a new AppProcess is out of its typed reach)
            phone.Do(system =>
            {
                system.KillApplicationProcess();
                if (releaseBuild)
                    IocAdapter.Register<IBuildConfigurationDetector>(new ProductionBuild(), RegistrationScope.Singleton);
            });
        }

        /// <summary>What BuildConfigurationDetector says when built with PROD (dotnet run -c Release); the tests run the Debug build.</summary>
        class ProductionBuild : IBuildConfigurationDetector
        {
            /// <summary>
            /// Only the production flag is true, which matches GetBuildConfiguration.
            /// </summary>
            public bool IsProductionBuildConfig => true;
            public bool IsHotfixBuildConfig => false;
            public bool IsBetaBuildConfig => false;
            public bool IsAlphaBuildConfig => false;
            public bool IsDebugBuildConfig => false;
            public bool IsUiTestBuildConfig => false;
            public BuildConfiguration GetBuildConfiguration() => BuildConfiguration.Production;
        }
    }

    /// <summary>Push notifications, issue reports, logging and App Center in the release build, the debug menu and its log e-mail.</summary>
    public class SystemJobsTests
    {
        /// <summary>
        /// The model type and guid in the push data tell the app which page to open for it, here
        /// the new offer.
        /// </summary>
        static readonly Dictionary<string, string> OfferPush = new Dictionary<string, string>
        {
            ["title"] = "Shift offer", ["body"] = "A shift is offered", ["NotificationModelType"] = "VW_API_SELF_MyShiftPost",
            ["NotificationModelGuid"] = Seeded.NewOffer.ToString()
        };

        [Fact]
        public void TokenReachesTheServerAndNotificationsOpenTheirPages()
        {
            using var server = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            phone.Activate(server, "2468");
            string token = CrossFirebasePushNotification.Current.Token;
            lock (server.State)
                Assert.Equal(token, Assert.Single(server.State.Devices).NotificationToken);
            Assert.StartsWith("fcm-", token);

            // In front: View/Dismiss, View opens the offer.
            phone.Do(s => s.Push(OfferPush));
            phone.WaitFor(s => s.HasDialog && s.Text.Contains("A shift is offered"));
            phone.Tap(StringResources.Generic_View);
            phone.WaitForPage("MyShiftOfferDetailsView");

            // Tapped while the app was closed: the notifications list after login.
            phone.CloseApp();
            phone.Do(s => s.TapNotification(new Dictionary<string, string> { ["title"] = "News", ["body"] = "Read it" }));
            // Because the device was activated with a PIN, the tapped notification first leads to
            // the PIN login, and the notifications list follows it.
            phone.WaitForPage("LoginTokenView");
            phone.Type("entry", "2468");
            phone.WaitForPage("MyNotificationsIndexView");
        }

        [Fact]
        public void ReleaseBuildLogsToFilesStartsAppCenterAndAnIssueReportUploadsTheNewestLog()
        {
            using var server = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            phone.Activate(server);
            // Attachment callbacks are counted before the restart, so the check after it can show
            // that the release start added exactly one.
            int callbacks = Crashes.GetErrorAttachments?.GetInvocationList().Length ?? 0;
            phone.CloseApp(releaseBuild: true);
            phone.Do(s => s.Launch());
            phone.WaitForPage("LoginCredentialsView");
            // Log files are looked for in a Logs folder under the app's files directory.
            string logs = Path.Combine(phone.System.Top.FilesDir.AbsolutePath, "Logs");
            Assert.NotEmpty(Directory.GetFiles(logs, "*.log"));
            Assert.True(Crashes.IsEnabledAsync().Result);
            Assert.Equal(callbacks + 1, Crashes.GetErrorAttachments.GetInvocationList().Length);

            Assert.True(phone.System.Shake());
            phone.WaitFor(s => s.Text.Contains(StringResources.IssueSubmissionPrompter_DialogMessage));
            phone.Tap(StringResources.Generic_Yes);
            // The issue report opens as a popup that carries a screenshot image.
            phone.WaitFor(s => s.Text.Contains("---- popup ----") && s.Text.Contains("[image: "));
            phone.Type(StringResources.SubmitIssueView_UserMessagePlaceholderText, "The list is empty");
            phone.Tap(StringResources.Generic_Submit);
            phone.WaitFor(s => !s.Text.Contains("---- popup ----"));
            lock (server.State)
            {
                var upload = Assert.Single(server.State.LogUploads).Body;
                Assert.Equal("The list is empty", upload.UserMessage);
                Assert.Equal(Seeded.Employee, upload.UserLoginName);
                Assert.Equal(server.State.Devices.Single().MobileDeviceGlobalId, upload.MobileDeviceGuid);
                string newest = Directory.GetFiles(logs, "*.log").OrderByDescending(File.GetCreationTime).First();
                // The newest log file's text must begin with the uploaded bytes; the file may have
                // grown since the upload, but the uploaded part must match.
                Assert.StartsWith(System.Text.Encoding.UTF8.GetString(upload.LogFileData), File.ReadAllText(newest));
                Assert.NotEmpty(upload.LogFileData);
            }

            // An error the code tracks reaches App Center; a crash report gets the newest log attached.
            server.Dispose();
            phone.SignIn("LoginCredentialsView");
            // TrackedErrors is locked because errors are added to it on other threads; a match is
            // any error whose url property starts with the dead server's base address.
            phone.WaitFor(_ => { lock (Crashes.TrackedErrors) return Crashes.TrackedErrors.Any(e =>
                e.Properties != null && e.Properties.TryGetValue("url", out string url) && url.StartsWith(server.BaseUrl)); });
            // Calling the registered callback with a made-up crash report must give exactly one
            // attachment, and that attachment must hold data.
            var attachment = Crashes.GetErrorAttachments(new ErrorReport(new Exception("crash"))).Single();
            Assert.NotEmpty(attachment.Data);
            phone.TapWhenReady(StringResources.Generic_Ok);
        }

        [Fact]
        public void TitleDoubleTapAsks_AnsweringNoSendsNothing()
        {
            using var server = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            phone.Activate(server);
            phone.TapOn("HomeView", "My notifications");
            // The title is found by its element type rather than by a label.
            string title = phone.WaitFor(s => s.Page?.GetType().Name == "MyNotificationsIndexView" && !s.Text.Contains("(loading"))
                .Targets.First(t => t.Element.GetType().Name == "CustomNavigationTitleView").Number.ToString();
            phone.Tap(title); // one tap is not a double tap
            phone.Settle();
            Assert.False(phone.Screen.HasDialog);
            phone.Tap(title); // two quick taps: one prompt
            phone.Tap(title);
            phone.WaitFor(s => s.Text.Contains(StringResources.IssueSubmissionPrompter_DialogMessage));
            phone.Settle();
            // Exactly one dialog is open, so the two quick taps did not stack prompts.
            Assert.Single(Acr.UserDialogs.UserDialogs.OpenDialogs);
            phone.Tap(StringResources.Generic_No);
            var shot = phone.WaitForPage("MyNotificationsIndexView");
            Assert.DoesNotContain("---- popup ----", shot.Text);
            lock (server.State)
                Assert.Empty(server.State.LogUploads);
        }

        [Fact]
        public void DebugMenuShowsTheInfoDropsTheTokenDeletesDataAndChangesTheServer()
        {
            using var server = new ServerFixture();
            // The second server gives the debug menu an address to switch to.
            using var other = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            phone.Activate(server, "2468");
            phone.OpenDebugMenu("0260");
            var shot = phone.WaitFor(s => s.Page?.GetType().Name == "DebugView" && s.Text.Contains("FullName: Emma Employee"));
            lock (server.State)
                Assert.Contains("DeviceGlobalId: " + server.State.Devices.Single().MobileDeviceGlobalId, shot.Text);
            Assert.Contains("NotificationToken: " + CrossFirebasePushNotification.Current.Token, shot.Text);
            Assert.Contains("BuildNumber: ", shot.Text);

            Assert.NotNull(SecureStorage.GetAsync("Token").Result);
            phone.Tap("Drop token");
            phone.TapWhenReady("Yes");
            phone.WaitForPage("DebugView");
            // Drop token removes the stored token while the debug page stays open.
            Assert.Null(SecureStorage.GetAsync("Token").Result);

            phone.Tap("Delete all data");
            phone.TapWhenReady("Yes");
            phone.WaitForPage("ActivationLoginView");
            // Delete all data clears preferences such as LoginName and returns the app to
            // activation.
            Assert.Null(Preferences.Get("LoginName", null));

            phone.OpenDebugMenu("0260");
            phone.WaitForPage("DebugView");
            // Fields 1 and 2 of the debug page take the new server address and the portal host
            // name.
            phone.Type("1", other.BaseUrl);
            phone.Type("2", "other.lorvavan.example");
            phone.Tap("Update connection information");
            phone.TapWhenReady("Yes");
            phone.WaitForPage("ActivationLoginView");
            phone.Type(StringResources.Generic_Username, Seeded.Employee);
            phone.SignIn("ActivationLoginView");
            phone.WaitForPage("ActivationStepsView");
            lock (other.State)
                Assert.Equal("other.lorvavan.example", Assert.Single(other.State.Sessions.Values).PortalHost);
        }

        [Fact]
        public void WrongPasscodeOpensNothing()
        {
            using var server = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            phone.WaitForPage("ActivationLoginView");
            phone.OpenDebugMenu("1234");
            phone.WaitForPage("ActivationLoginView");
            // The pause gives a wrongly opened menu time to appear before the page is checked once
            // more.
            System.Threading.Thread.Sleep(500);
            Assert.Equal("ActivationLoginView", phone.Screen.Page.GetType().Name);
        }

        [Fact]
        public void ReleaseBuildEmailsItsLogFiles()
        {
            using var server = new ServerFixture();
            using var phone = SystemJobsSteps.NewPhone(server);
            // The app is closed without activation and relaunched as a release build, so it writes
            // log files.
            phone.CloseApp(releaseBuild: true);
            phone.Do(s => s.Launch());
            phone.WaitForPage("ActivationLoginView");
            phone.OpenDebugMenu("0260");
            phone.WaitForPage("DebugView");
            // E-mails are counted before the tap, so the wait can see the new one.
            int sent = DeviceStandIn.SentEmails.Count;
            phone.Tap("E-mail logs");
            phone.TapWhenReady("All logs");
            phone.WaitFor(_ => DeviceStandIn.SentEmails.Count > sent);
            string logs = Path.Combine(phone.System.Top.FilesDir.AbsolutePath, "Logs");
            var attached = DeviceStandIn.SentEmails.Last().Attachments.Select(a => a.FullPath).ToList();
            Assert.NotEmpty(attached);
            // Both lists are sorted so that their order does not matter; the e-mail must attach
            // exactly the .log files in Logs.
            Assert.Equal(Directory.GetFiles(logs, "*.log").OrderBy(f => f), attached.OrderBy(f => f));
        }
    }
}
