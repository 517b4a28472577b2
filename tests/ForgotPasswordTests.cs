/*
 * Drives the app's forgot-password flow against a ServerFixture, checking both the phone's screens
 * and what the server records. Each test starts a Phone pointed at the server, waits for the
 * activation sign-in page, and either taps through the request pages or fetches a reset link and
 * opens it on the phone with OpenLink. The link is read from the last line of the newest e-mail in
 * server.State. It leads to the security question page, then the new password page and the success
 * page. Every read of server.State in these tests takes lock (server.State), and each test
 * disposes its own server and phone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Forgot password, the e-mail link, the security question and the new password.</summary>
    public class ForgotPasswordTests
    {
        /// <summary>
        /// Builds a phone whose Hostname setting points the app at the test server. It blocks until
        /// the activation sign-in page is on top, so every test starts there; Page may still be
        /// null while the app starts, hence the ?.
        /// </summary>
        static Phone Start(ServerFixture server)
        {
            var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });
            phone.WaitFor(s => s.Page?.GetType().Name == "ActivationLoginView");
            return phone;
        }

        /// <summary>
        /// Waits until the named view is on top with no dialog over it and no "(loading" text. This
        /// makes the caller's next tap or type hit a finished page, and returns that screenshot for
        /// asserts.
        /// </summary>
        static ScreenShot OnPage(Phone phone, string view) =>
            phone.WaitFor(s => s.Page?.GetType().Name == view && !s.HasDialog && !s.Text.Contains("(loading"));

        /// <summary>The server "sends" the reset e-mail (as the app's request would); the link it holds.</summary>
        static string ResetLink(ServerFixture server, string login)
        {
            using var http = new HttpClient();
            // Calls the same server endpoint the app's request uses. Wait() blocks until the
            // response is in, so the e-mail is recorded before LastLink reads it.
            http.GetStringAsync(server.BaseUrl + "/ForgotPassword/SendForgotPasswordEmail?loginName=" + login).Wait();
            return LastLink(server);
        }

        /// <summary>The link at the end of the newest e-mail the server sent.</summary>
        static string LastLink(ServerFixture server)
        {
            // Under the state lock, takes the newest e-mail and the text after its last newline.
            // Last() throws when no e-mail has been sent yet.
            lock (server.State)
                return server.State.Emails.Last().Body.Split('\n').Last();
        }

        /// <summary>
        /// Picks the index-th Entry target, counting from 0 in screen order, and types into it by
        /// its target number. This tells the new password and confirm fields apart by position.
        /// </summary>
        static void TypeEntry(Phone phone, int index, string text) =>
            phone.Type(phone.Screen.Targets.Where(t => t.Kind == TargetKind.Entry).ElementAt(index).Number.ToString(), text);

        /// <summary>
        /// Casts the found target's element to VisualElement to read IsEnabled, so the key must be
        /// on screen for Find to return a target.
        /// </summary>
        static bool IsEnabled(ScreenShot shot, string key) => ((VisualElement)shot.Find(key).Element).IsEnabled;

        /// <summary>
        /// Requesting a reset for Seeded.Employee must show that address on the confirmation page.
        /// It must also leave exactly one e-mail, addressed to that login, whose body holds the
        /// only recovery's Guid followed by /Verify.
        /// </summary>
        [Fact]
        public void ForgotPasswordSendsTheResetEmailAndShowsTheAddress()
        {
            using var server = new ServerFixture();
            using var phone = Start(server);
            phone.Tap("Forgot password?");
            OnPage(phone, "ForgotPasswordRequestView");
            phone.Type("entry", Seeded.Employee);
            phone.Tap("Send request");

            Assert.Contains(Seeded.Employee, OnPage(phone, "ForgotPasswordRequestConfirmationView").Text);
            lock (server.State)
            {
                var mail = Assert.Single(server.State.Emails);
                Assert.Equal(Seeded.Employee, mail.To);
                Assert.Contains(server.State.Recoveries.Single().Guid + "/Verify", mail.Body);
            }
        }

        /// <summary>
        /// An address without a dot leaves Send request disabled. An address the server does not
        /// know shows the not-found dialog, and no e-mail is recorded.
        /// </summary>
        [Fact]
        public void AddressWithoutDotKeepsRequestDisabledAndUnknownAddressShowsNotFound()
        {
            using var server = new ServerFixture();
            using var phone = Start(server);
            phone.Tap("Forgot password?");
            OnPage(phone, "ForgotPasswordRequestView");
            phone.Type("entry", "anna@example");
            Assert.False(IsEnabled(phone.Screen, "Send request"));

            phone.Type("entry", "nobody@lorvavan.test");
            phone.Tap("Send request");
            Assert.Contains("No email address was found for this username.", phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap("OK");
            lock (server.State)
                Assert.Empty(server.State.Emails);
        }

        /// <summary>
        /// Opens the link on a running app, then on a task with no activity left, then over the
        /// app's own "Email sent" page. Finally it opens the link into a fresh process after the
        /// app has ended itself.
        /// </summary>
        [Fact]
        public void LinkOpensTheSecurityQuestionWhileTheAppRunsAndWhenItStarts()
        {
            using var server = new ServerFixture();
            using var phone = Start(server); // the activation sign-in page blocks the app's startup steps
            phone.Do(s => s.OpenLink(ResetLink(server, Seeded.Employee)));
            Assert.Contains("What was the name of your first pet?", OnPage(phone, "ForgotPasswordSecurityQuestionView").Text);
            Assert.Equal(2, phone.System.Task.Count); // a new MainActivity on top, as Android starts it

            // Pauses the app, finishes each activity while iterating over a copy of the task, and
            // runs pending work. No activity is left on top, so the next link must start one.
            phone.Do(s => { s.Pause(); foreach (var a in s.Task.ToList()) a.Finish(); s.RunPending(); });
            Assert.Null(phone.System.Top);
            phone.Do(s => s.OpenLink(ResetLink(server, Seeded.Admin)));
            Assert.Contains("What was the name of your first pet?", OnPage(phone, "ForgotPasswordSecurityQuestionView").Text);

            // Over "Email sent" on screen: the older activity goes to sleep after the new one shows the link's page.
            phone.CloseApp();
            phone.Do(s => s.Launch());
            // Taps by the target number taken from the screenshot OnPage returned, not by text.
            phone.Tap(OnPage(phone, "ActivationLoginView").Find("Forgot password?").Number.ToString());
            OnPage(phone, "ForgotPasswordRequestView");
            phone.Type("entry", Seeded.Employee);
            phone.Tap("Send request");
            OnPage(phone, "ForgotPasswordRequestConfirmationView");
            // LastLink reads the e-mail produced by the app's own request just above, not one from
            // ResetLink.
            phone.Do(s => s.OpenLink(LastLink(server)));
            OnPage(phone, "ForgotPasswordSecurityQuestionView");
            phone.Settle();
            phone.Type("Answer", Seeded.SecurityAnswer);
            phone.Tap("Verify");
            // Reaching the new password page shows Seeded.SecurityAnswer was accepted on this
            // path.
            OnPage(phone, "ForgotPasswordNewPasswordView");

            // Back -> Yes on the sign-in page ends the app's process: the link starts the app in a new one.
            phone.Tap("Cancel");
            OnPage(phone, "ActivationLoginView");
            phone.Do(s => Commands.Back(s));
            phone.WaitFor(s => s.HasDialog);
            phone.Tap("Yes");
            // The wait polls the phone's process state rather than anything in the screenshot.
            phone.WaitFor(s => phone.System.IsProcessKilled);
            // InNewProcess gets the text to wait for and a command made of "link " plus a fresh
            // reset URL. Its returned text must show the security question heading.
            Assert.Contains("== Security question ==", phone.InNewProcess("What was the name of your first pet?", "link " + ResetLink(server, Seeded.Employee)));
        }

        /// <summary>
        /// The full path: the right answer, the same password typed twice, the server storing it
        /// for the user, then Done back to sign-in. There the new password must lead on to
        /// ActivationStepsView.
        /// </summary>
        [Fact]
        public void AnswerAndNewPasswordThenSignInWithIt()
        {
            using var server = new ServerFixture();
            using var phone = Start(server);
            phone.Do(s => s.OpenLink(ResetLink(server, Seeded.Employee)));
            OnPage(phone, "ForgotPasswordSecurityQuestionView");
            phone.Type("Answer", Seeded.SecurityAnswer);
            phone.Tap("Verify");
            OnPage(phone, "ForgotPasswordNewPasswordView");
            TypeEntry(phone, 0, "NewPassw0rd1");
            TypeEntry(phone, 1, "NewPassw0rd1");
            phone.Tap("Change password");
            OnPage(phone, "ForgotPasswordSuccessView");
            lock (server.State)
                Assert.Equal("NewPassw0rd1", server.State.UserByLogin(Seeded.Employee).Password);

            phone.Tap("Done");
            OnPage(phone, "ActivationLoginView");
            phone.Type("Username", Seeded.Employee);
            phone.Type("Password", "NewPassw0rd1");
            phone.Tap("Sign in");
            OnPage(phone, "ActivationStepsView");
        }

        /// <summary>
        /// "Bob" is not the seeded answer, so the incorrect-answer dialog appears. After the right
        /// answer, two different passwords keep Change password disabled, and the server still
        /// holds Seeded.Password.
        /// </summary>
        [Fact]
        public void WrongAnswerShowsIncorrectAnswerAndDifferentPasswordsKeepChangeDisabled()
        {
            using var server = new ServerFixture();
            using var phone = Start(server);
            phone.Do(s => s.OpenLink(ResetLink(server, Seeded.Employee)));
            OnPage(phone, "ForgotPasswordSecurityQuestionView");
            phone.Type("Answer", "Bob");
            phone.Tap("Verify");
            Assert.Contains("Incorrect answer.", phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap("OK");

            phone.Type("Answer", Seeded.SecurityAnswer);
            phone.Tap("Verify");
            OnPage(phone, "ForgotPasswordNewPasswordView");
            TypeEntry(phone, 0, "NewPassw0rd1");
            TypeEntry(phone, 1, "NewPassw0rd2");
            Assert.False(IsEnabled(phone.Screen, "Change password"));
            lock (server.State)
                Assert.Equal(Seeded.Password, server.State.UserByLogin(Seeded.Employee).Password);
        }
    }
}
