using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using Xamarin.Forms;
using Xunit;

namespace Lorvavan.Tests
{
    /// <summary>Self-registration with an e-mail code (new and existing portal user, resume).</summary>
    public class RegistrationTests
    {
        /// <summary>
        /// A page counts as reached only when it is the named view, no dialog is open and neither a
        /// loading nor a working indicator shows, so the next tap or typing does not land on a busy
        /// screen.
        /// </summary>
        static ScreenShot OnPage(Phone phone, string view) =>
            phone.WaitFor(s => s.Page?.GetType().Name == view && !s.HasDialog && !s.Text.Contains("(loading") && !s.Text.Contains("(working"));

        static void Answer(Phone phone, string button)
        {
            // The button is tapped only after a dialog is up, since it exists only inside that
            // dialog.
            phone.WaitFor(s => s.HasDialog);
            phone.Tap(button);
        }

        /// <summary>The user closes the app and the system ends its process; then the user opens it again.</summary>
        static void CloseAndReopen(Phone phone)
        {
            phone.CloseApp();
            phone.Do(s => s.Launch());
        }

        /// <summary>From a sign-in screen: Register, the e-mail address, the employer, the code from the e-mail.</summary>
        static void RegisterUpToTheCode(Phone phone, ServerFixture server, string email)
        {
            phone.Tap("Register");
            OnPage(phone, "RegistrationStepsView");
            phone.Tap("Next");
            OnPage(phone, "RegistrationVerificationView");
            phone.Type("Enter your email", email);
            phone.Tap("Next");
            // The employer is chosen from a dialog, not from a page.
            Answer(phone, "Northwind Care");
            OnPage(phone, "RegistrationCodeView");
            string code;
            // The code is the token of the last e-mail sent to this address, read under the state
            // lock.
            lock (server.State)
                code = server.State.Emails.Last(m => m.To == email).Token;
            // The code field is found by its placeholder text.
            phone.Type("AbC!23", code);
            phone.Tap("Next");
            // OK dismisses the dialog shown after the code is sent.
            Answer(phone, "OK");
        }

        [Fact]
        public void NewPortalUserOnActivatedAppResumesAfterReopeningAndLandsOnProfileSettings()
        {
            using var server = new ServerFixture();
            using var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });
            // The time-entry user first activates the app with Field Services and no PIN;
            // registration then starts from the sign-in screen of an activated app.
            OnPage(phone, "ActivationLoginView"); // the app is activated first, by another employee
            phone.Type("Username", Seeded.TimeEntryUser);
            phone.Type("Password", Seeded.Password);
            phone.Tap("Sign in");
            OnPage(phone, "ActivationStepsView");
            phone.Tap("Start");
            OnPage(phone, "CreateTokenView");
            phone.Tap("Skip");
            // Skipping the PIN asks for confirmation, and Yes accepts it.
            Answer(phone, "Yes");
            OnPage(phone, "PermissionRequestsView");
            phone.Tap("Grant permissions");
            OnPage(phone, "ProfileSettingsView");
            ActivationSteps.Pick(phone, true, "Field Services");
            // Continue is tapped only once it is enabled, after a division is picked.
            phone.WaitFor(s => s.Find("Continue")?.Element is VisualElement { IsEnabled: true });
            phone.Tap("Continue");
            OnPage(phone, "ActivationSuccessView");
            CloseAndReopen(phone);
            // After the restart an activated app opens on the sign-in screen rather than on
            // activation.
            OnPage(phone, "LoginCredentialsView");

            RegisterUpToTheCode(phone, server, Seeded.NewHire);
            OnPage(phone, "RegistrationCreatePasswordView");
            CloseAndReopen(phone);
            // Reopening returns to the password step instead of starting over, so registration
            // progress survives the app's process ending.
            OnPage(phone, "RegistrationCreatePasswordView"); // resumed
            phone.Type("Enter a password", "Abcdef12");
            phone.Type("Enter the password again", "Abcdef12");
            phone.Tap("Next");
            OnPage(phone, "RegistrationCreateSecurityQuestionView");
            phone.Type("Select a security question", "In which city were you born?");
            phone.Type("Enter your answer", "Paris");
            phone.Tap("Next");
            OnPage(phone, "RegistrationTermsAndConditionsView");
            phone.Tap("checkbox");
            phone.Tap("Next");
            Assert.Contains("Continue to sign in with your new account.", OnPage(phone, "RegistrationFinalizeView").Text);
            // The server must now hold the chosen password, question and answer, with the
            // mobile-registered flag set.
            lock (server.State)
            {
                var user = server.State.UserByLogin(Seeded.NewHire);
                Assert.True(user.IsMobileRegistered);
                Assert.Equal(("Abcdef12", "In which city were you born?", "Paris"), (user.Password, user.SecurityQuestion, user.SecurityAnswer));
            }

            phone.Tap("Next"); // automatic login, then the PIN screen, then the profile settings
            OnPage(phone, "ModifyTokenView");
            phone.Tap("Skip");
            Answer(phone, "Yes");
            // The profile screen reached at the end shows the new hire's name.
            Assert.Contains("Nina Newhire", OnPage(phone, "ModifyProfileSettingsView").Text);
        }

        [Fact]
        public void ExistingPortalUserConfirmsThePortalPasswordAndIsSignedInAutomatically()
        {
            using var server = new ServerFixture();
            using var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });
            OnPage(phone, "ActivationLoginView");
            RegisterUpToTheCode(phone, server, Seeded.PortalUser);
            // An address of an existing portal user leads to confirming the portal password
            // instead of creating one.
            OnPage(phone, "RegistrationConfirmPasswordView");
            phone.Type("Enter your password", Seeded.Password);
            phone.Tap("Next");
            Assert.Contains("Continue to sign in with your existing account.", OnPage(phone, "RegistrationFinalizeView").Text);
            lock (server.State)
                Assert.True(server.State.UserByLogin(Seeded.PortalUser).IsMobileRegistered);

            phone.Tap("Next");
            // With no prior activation on this phone, finishing registration leads into the
            // activation steps.
            OnPage(phone, "ActivationStepsView");
        }

        [Fact]
        public void FiveCharacterCodeKeepsNextDisabledAndInvalidCodeShowsInvalidCode()
        {
            using var server = new ServerFixture();
            using var phone = new Phone(new Dictionary<string, string> { ["Hostname"] = server.BaseUrl });
            OnPage(phone, "ActivationLoginView");
            phone.Tap("Register");
            OnPage(phone, "RegistrationStepsView");
            phone.Tap("Next");
            OnPage(phone, "RegistrationVerificationView");
            phone.Type("Enter your email", Seeded.NewHire);
            phone.Tap("Next");
            Answer(phone, "Northwind Care");
            OnPage(phone, "RegistrationCodeView");
            // Five characters keep Next disabled; the screen is read once without waiting, so the
            // state must already hold right after typing.
            phone.Type("AbC!23", "ABCDE");
            Assert.False(((VisualElement)phone.Screen.Find("Next").Element).IsEnabled);

            // Six characters enable Next, but a code the server never sent is refused with a
            // dialog, and the user stays unregistered on the server.
            phone.Type("AbC!23", "ABCDE1");
            phone.Tap("Next");
            Assert.Contains("The code is not valid.", phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap("OK");
            OnPage(phone, "RegistrationCodeView");
            lock (server.State)
                Assert.False(server.State.UserByLogin(Seeded.NewHire).IsMobileRegistered);
        }
    }
}
