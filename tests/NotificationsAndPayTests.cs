using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AndroidHost;
using Lorvavan.Mobile.Localization;
using LorvavanServer;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Steps of the notification and pay statement tests: the user activates the device through its screens and reaches Home.</summary>
    static class NotificationsAndPaySteps
    {
        /// <summary>
        /// Activates the seeded employee at North Clinic without a PIN on a new phone; the caller
        /// disposes it, as the tests do with using.
        /// </summary>
        public static Phone ActivatedEmployee(ServerFixture server)
        {
            var phone = ActivationSteps.NewPhone(server);
            ActivationSteps.Activate(phone, server, Seeded.Employee, "North Clinic", pin: null);
            return phone;
        }

        /// <summary>The activated employee opens the latest pay statement and downloads its PDF: the viewer shows it.</summary>
        public static Phone OpenedLatestPayStatementPdf(ServerFixture server, out PayStatement statement, Action<Phone> beforeListing = null)
        {
            // The expected statement is the employee's one with the latest check date, read under
            // the lock the tests take whenever they touch the server's state; First throws if the
            // employee has none.
            lock (server.State)
                statement = server.State.PayStatements.Where(p => p.UserGuid == Seeded.EmployeeUserGuid).OrderByDescending(p => p.CheckDate).First();
            var phone = ActivatedEmployee(server);
            // The hook runs after activation and before the list opens, so files it puts in the
            // app's storage are already there when the statement is downloaded.
            beforeListing?.Invoke(phone);
            phone.TapOn("HomeView", "Pay statements");
            // Waits for a list of three statements, then taps the first row; the detail checks
            // below confirm that row is the statement chosen above.
            phone.Tap(phone.WaitFor(s => s.Items() == 3).Row(0));
            // The check number is written with no decimals after a #, e.g. a CheckNo of 1042 is
            // looked for as "#1042".
            string checkNo = $"#{statement.CheckNo:0}";
            var deductions = statement.Deductions;
            // Net uses thousands grouping and two decimals, e.g. 1234.5 is looked for as
            // "$1,234.50".
            string net = "$" + statement.Net.ToString("#,0.00", System.Globalization.CultureInfo.InvariantCulture); // in the phone's locale, en-US
            // The details count as loaded only once the check number, every deduction number and
            // the net amount all appear.
            phone.WaitFor(s => s.Text.Contains(checkNo) && deductions.All(d => s.Text.Contains(d.DeductionNo)) && s.Text.Contains(net));
            phone.TapOn("MyPayStatementDetailsView", StringResources.MyPayStatementDetailsView_DownloadButtonText);
            // The downloaded file is named after the statement's GlobalIdentification inside
            // PayStubs, and the PDF viewer must show that full path in its web view.
            string pdf = Path.Combine(PayStubs(phone), statement.GlobalIdentification + ".pdf");
            phone.WaitFor(s => s.Page?.GetType().Name == "PdfFileView" && s.Text.Contains("[web view] " + pdf));
            return phone;
        }

        /// <summary>The app's folder of downloaded statements, on the phone's internal storage.</summary>
        public static string PayStubs(Phone phone) => Path.Combine(phone.System.DataDirectory, "data", phone.System.PackageName, "files", "PayStubs");

        /// <summary>Where the app's Save PDF writes the statement, on the phone's shared storage.</summary>
        public static string SavedPayStub(Phone phone, PayStatement statement) =>
            Path.Combine(phone.System.ExternalStorageDirectory, "Android", "data", phone.System.PackageName, "files", StringResources.PdfFileView_PayStubFolderName,
                string.Format(StringResources.PdfFileView_PayStubFilenameFormat, statement.CheckDate.Value.ToString("d").Replace("/", "-")));

        /// <summary>Waits until the page shows the target, enabled and not under a loading indicator, then taps it.</summary>
        public static void TapOn(this Phone phone, string page, string key)
        {
            // Beyond the loading check, the target must not be a disabled VisualElement, and if
            // its view has a TapGestureRecognizer with a command, that command must be able to
            // execute with the recognizer's parameter; a view without such a command passes this
            // part.
            phone.WaitFor(s => s.Page?.GetType().Name == page && !s.Text.Contains("(loading") && s.Find(key) is Target t && (t.Element as VisualElement)?.IsEnabled != false
                && ((t.Element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is not { Command: { } c } tap
                    || c.CanExecute(tap.CommandParameter)));
            phone.Tap(key);
        }

        /// <summary>
        /// Only targets of kind Item count, so a screenshot's buttons and labels do not change the
        /// count.
        /// </summary>
        public static int Items(this ScreenShot shot) => shot.Targets.Count(t => t.Kind == TargetKind.Item);

        /// <summary>The tappable row of the n-th list item (the tile inside it).</summary>
        public static string Row(this ScreenShot shot, int n) =>
            shot.Targets.SkipWhile(t => t != shot.Targets.Where(i => i.Kind == TargetKind.Item).ElementAt(n)).Skip(1).First().Number.ToString();
    }

    /// <summary>
    /// Each test starts its own ServerFixture and phone with using, so both are disposed when the
    /// test ends.
    /// </summary>
    public class NotificationsAndPayTests
    {
        [Fact]
        public void MyNotificationsShowsUnreadCountFiltersLoadsMoreAndOpeningOneMarksItRead()
        {
            using var server = new ServerFixture();
            List<PortalNotification> mine;
            // The expected list is the employee's notifications newest first, so mine[0] is the
            // notification on the first row.
            lock (server.State) mine = server.State.Notifications.Where(n => n.UserGuid == Seeded.EmployeeUserGuid)
                .OrderByDescending(n => n.ReceivedDate).ToList();
            int unread = mine.Count(n => !n.IsRead);
            using var phone = NotificationsAndPaySteps.ActivatedEmployee(server);
            phone.TapOn("HomeView", "My notifications");
            string title = string.Format(StringResources.MyNotificationsIndexView_Title, unread);
            // The title carries the unread count, and the first load stops at 20 items.
            ScreenShot shot = phone.WaitFor(s => s.Page?.Title == title && s.Items() == 20);

            // Scrolling to the twentieth row makes the list load more until it holds all of the
            // employee's notifications.
            phone.Do(_ => Commands.Scroll(shot, shot.Row(19)));
            phone.WaitFor(s => s.Items() == mine.Count);

            // The New filter leaves only the unread ones; going back to All reloads the first 20,
            // and shot is refreshed so Row(0) below reads the current screen.
            phone.Tap(StringResources.MyNotificationsIndexView_FilterNewButtonText);
            phone.WaitFor(s => s.Items() == unread);
            phone.Tap(StringResources.MyNotificationsIndexView_FilterAllButtonText);
            shot = phone.WaitFor(s => s.Items() == 20);

            // Opening the newest notification shows its message; its read flag on the server is
            // then polled under the lock until the app's call has set it.
            phone.Tap(shot.Row(0));
            phone.WaitFor(s => s.Page?.GetType().Name == "MyNotificationDetailsView" && s.Text.Contains(mine[0].Message));
            phone.WaitFor(_ => { lock (server.State) return mine[0].IsRead; });
        }

        [Fact]
        public void NewOnlyFilterWithNothingUnreadShowsTheEmptyList()
        {
            using var server = new ServerFixture();
            // With every notification read before the phone starts, the title must show 0 unread.
            lock (server.State) server.State.Notifications.ForEach(n => n.IsRead = true);
            using var phone = NotificationsAndPaySteps.ActivatedEmployee(server);
            phone.TapOn("HomeView", "My notifications");
            phone.WaitFor(s => s.Page?.Title == string.Format(StringResources.MyNotificationsIndexView_Title, 0) && s.Items() == 20);

            phone.Tap(StringResources.MyNotificationsIndexView_FilterNewButtonText);
            // The empty New list must show the no-records text while the refresh control is not
            // disabled.
            phone.WaitFor(s => s.Items() == 0 && s.Text.Contains(StringResources.Generic_NoRecordsToDisplay) && !s.Text.Contains("refresh\"  (disabled)"));
        }

        [Fact]
        public void PayStatementDetailsAndItsPdfDownloadedWithOldOnesPurged()
        {
            using var server = new ServerFixture();
            // The hook creates PayStubs and fills it with five one-byte PDFs before the app
            // downloads the statement.
            using var phone = NotificationsAndPaySteps.OpenedLatestPayStatementPdf(server, out PayStatement statement, p =>
            {
                string folder = Directory.CreateDirectory(NotificationsAndPaySteps.PayStubs(p)).FullName;
                for (int i = 1; i <= 5; i++) // statements downloaded on earlier days
                {
                    File.WriteAllBytes(Path.Combine(folder, $"old{i}.pdf"), new byte[1]);
                    // Write times run from one day old for old1 to five days old for old5, so old5
                    // is the oldest file.
                    File.SetLastWriteTimeUtc(Path.Combine(folder, $"old{i}.pdf"), DateTime.UtcNow.AddDays(-i));
                }
            });
            string pdf = statement.GlobalIdentification + ".pdf";
            UserAccount user;
            lock (server.State) user = server.State.User(Seeded.EmployeeUserGuid);
            // The downloaded bytes must equal the PDF the server builds for this statement and
            // user.
            Assert.Equal(Pdf.ForStatement(statement, user), File.ReadAllBytes(Path.Combine(NotificationsAndPaySteps.PayStubs(phone), pdf))); // earnings, taxes, deductions, payments
            // With six files present after the download, old5, the one with the earliest write
            // time, is removed; both sides are sorted because Directory.GetFiles returns names in
            // no set order.
            Assert.Equal(new[] { "old1.pdf", "old2.pdf", "old3.pdf", "old4.pdf", pdf }.OrderBy(n => n),
                Directory.GetFiles(NotificationsAndPaySteps.PayStubs(phone)).Select(Path.GetFileName).OrderBy(n => n)); // the oldest went: 5 are kept
        }

        [Fact]
        public void SavePdfWritesThePayStubToThePhonesStorage()
        {
            using var server = new ServerFixture();
            using var phone = NotificationsAndPaySteps.OpenedLatestPayStatementPdf(server, out PayStatement statement);
            // The granted permissions are static shared state, so they are read under their lock;
            // storage write must already be granted before Save PDF is tapped.
            lock (DeviceStandIn.GrantedPermissions) Assert.Contains(nameof(Permissions.StorageWrite), DeviceStandIn.GrantedPermissions); // asked at activation
            phone.TapOn("PdfFileView", StringResources.PdfFileView_SavePdfButtonText);

            // The expected path puts the check date in the short date form with slashes turned to
            // dashes, e.g. a short date of 5/3/2026 becomes 5-3-2026.
            string saved = NotificationsAndPaySteps.SavedPayStub(phone, statement);
            // The success dialog names the saved file, and the saved copy must match the
            // downloaded file byte for byte.
            phone.WaitFor(s => s.Text.Contains(string.Format(StringResources.PdfFileView_AndroidSavePdfSuccessDialogMessageFormat, Path.GetFileName(saved))));
            Assert.Equal(File.ReadAllBytes(Path.Combine(NotificationsAndPaySteps.PayStubs(phone), statement.GlobalIdentification + ".pdf")), File.ReadAllBytes(saved));
            phone.Tap(StringResources.Generic_Ok);
        }

        [Fact]
        public void RefusingStoragePermissionShowsTheFailureMessageAndSavesNothing()
        {
            using var server = new ServerFixture();
            // RefusedPermissions is static and outlives the test, so it is cleared in finally even
            // when a step fails; otherwise later tests would find storage refused.
            DeviceStandIn.RefusedPermissions.Add(nameof(Permissions.StorageWrite));
            try
            {
                using var phone = NotificationsAndPaySteps.OpenedLatestPayStatementPdf(server, out PayStatement statement);
                phone.TapOn("PdfFileView", StringResources.PdfFileView_SavePdfButtonText);
                // A refusal first shows the dialog about the permission, then after OK the failure
                // message, and no file exists at the save path.
                phone.WaitFor(s => s.Text.Contains(StringResources.PdfFileView_WriteStoragePermissionRequestDialogMessage));
                phone.Tap(StringResources.Generic_Ok);
                phone.WaitFor(s => s.Text.Contains(StringResources.PdfFileView_SavePdfFailedDialogMessage));
                Assert.False(File.Exists(NotificationsAndPaySteps.SavedPayStub(phone, statement)));
                phone.Tap(StringResources.Generic_Ok);
            }
            finally
            {
                DeviceStandIn.RefusedPermissions.Clear();
            }
        }
    }
}
