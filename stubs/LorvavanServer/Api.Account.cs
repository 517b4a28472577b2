// Stand-in for the Lorvavan API server: accounts (activation, login, PIN tokens, password reset, forgotten
// password, self-registration), devices, version check, diagnostics, purchased modules (what the client's API services in
// Lorvavan.Mobile.DataAccessLayer/src/Api call: Activation, Authentication, MobileAuthenticationToken, MobileDevice, MobileVersion,
// MobileDiagnostics, PurchasedModules, UAccount, ExceptionTest, UserRegistration and ForgotPassword).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LorvavanServer
{
    public partial class Api
    {
        private static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);
        private static readonly Random Rng = new Random();

        private void MapAccount()
        {
            // Version, diagnostics, modules, account (MobileVersionApiService, MobileDiagnosticsApiService, PurchasedModulesApiService, UAccountApiService)
            Get("/MobileVersion/CheckVersion", c => Version.TryParse(c.Q("version"), out var v)
                ? Ok(Full(v) >= Full(Version.Parse(s.MinimumAppVersion))) : Fail(false, "The version is missing or malformed."), open: true);
            Post("/MobileDiagnostics/UploadLog", c =>
            {
                var b = c.Body<LogFileBody>();
                s.LogUploads.Add(new LogUpload { Received = c.Now, UserLoginName = b.UserLoginName, UserMessage = b.UserMessage, AppVersion = b.AppVersion, LogBytes = b.LogFileData?.Length ?? 0, ScreenshotBytes = b.ScreenshotImageData?.Length ?? 0, Body = b });
                return Ok(true);
            }, open: true);
            Get("/PurchasedModules/Get", c => Ok(s.Client(c.Session.ClientGuid)?.PurchasedModules ?? new List<string>()));
            Get("/UAccount/LogOff", c => { c.EndSession(); return Ok(true); }, open: true);

            // Authentication (AuthenticationApiService)
            Get("/Authentication/IsLoggedIn", c => Ok(c.User != null), open: true);
            Get("/Authentication/GetClientSsoStatus", c => s.Client(c.G("clientGuid")) is Client cl ? Ok(cl.IsSsoClient) : Fail(false, "The client is not known."), open: true);
            Post("/Authentication/AuthenticateCredentials", c =>
            {
                var b = c.Body<LoginBody>();
                return Login(c, s.UserByLogin(b.Username), b.Password, false, b.ClientGuid, b.DivisionGuid);
            }, open: true);
            Post("/Authentication/AuthenticateUserToken", c =>
            {
                var b = c.Body<LoginBody>();
                var token = s.Tokens.Find(t => t.AuthenticationTokenGlobalId == b.TokenGuid);
                if (token == null) return Fail(AuthReply(AuthStatus.UnknownError), "The PIN token is not known; sign in with your password.");
                return Login(c, s.User(token.UserGuid), null, true, b.ClientGuid, b.DivisionGuid);
            }, open: true);
            Post("/Authentication/ResetUserPassword", c =>
            {
                var b = c.Body<ResetPasswordBody>();
                var u = s.UserByLogin(b.LoginName);
                if (u?.Password == null) return Fail(0, "There is no account with this login name.");
                if (u.Password != b.OldPassword) return Fail(2, "The old password is incorrect.");
                var broken = PasswordRule(b.NewPassword, b.ConfirmNewPassword, b.OldPassword);
                if (broken != null) return Fail(3, broken);
                u.Password = b.NewPassword;
                u.MustResetPassword = u.PasswordExpired = false;
                return Ok(1);
            }, open: true);

            // Activation (ActivationApiService)
            Post("/Activation/ActivateUser", c =>
            {
                var b = c.Body<LoginBody>();
                return Login(c, s.UserByLogin(b.Username), b.Password, false, Guid.Empty, Guid.Empty);
            }, open: true);
            Get("/Activation/GetClients", c => Ok(c.User.Clients.Select(s.Client).Where(cl => cl != null)
                .Select(cl => new { cl.CorporateName, cl.Description, cl.GlobalIdentification, cl.IsSsoClient, cl.Name }).ToList()));
            Get("/Activation/GetDomains", c =>
            {
                var cl = s.Client(c.G("clientGuid"));
                if (c.G("userGuid") != c.User.UserGuid || cl == null || !c.User.Clients.Contains(cl.GlobalIdentification))
                    return Fail(new List<Domain>(), "You have no access to this client.");
                bool prod = !string.Equals(c.Q("isProdEnvironment"), "False", StringComparison.OrdinalIgnoreCase);
                return Ok(cl.Domains.Where(d => Same(d.DomainType, "Production") == prod).ToList());
            });
            Get("/Activation/GetDivisions", c =>
            {
                var cl = s.Client(c.Session.ClientGuid);
                if (cl == null) return Fail(new List<Division>(), "No client is selected.");
                // The PortalHost header names the domain; divisions of another domain of this client are left out.
                bool known = cl.Domains.Any(d => Same(d.DomainName, c.Session.PortalHost));
                return Ok(cl.Divisions.Where(d => !known || d.DomainName == null || Same(d.DomainName, c.Session.PortalHost))
                    .Select(d => new Division
                    {
                        ArePunchActionsEnabled = d.ArePunchActionsEnabled, DivisionName = d.DivisionName, DivisionNo = d.DivisionNo,
                        EmployeeGlobalId = c.User.Employments.Find(e => e.DivisionGuid == d.GlobalIdentification)?.EmployeeGuid,
                        GlobalIdentification = d.GlobalIdentification, IsMobilePendingPunchAllowed = d.IsMobilePendingPunchAllowed,
                        SchedulingOption = d.SchedulingOption, DomainName = d.DomainName,
                    }).ToList());
            });
            Post("/Activation/SetSelectedClient", c =>
            {
                var g = c.G("clientGuid");
                if (!c.User.Clients.Contains(g) || s.Client(g) == null) return Fail(false, "You have no access to this client.");
                c.Session.ClientGuid = g;
                return Ok(true);
            });

            // PIN tokens (MobileAuthenticationTokenApiService): tokens do not expire.
            Post("/MobileAuthenticationToken/CreateUserToken", c =>
            {
                if (c.G("userGuid") != c.User.UserGuid) return Fail(null, "A token can only be made for the signed-in user.");
                var token = new AuthenticationToken { AuthenticationTokenGlobalId = Guid.NewGuid(), UserGuid = c.User.UserGuid };
                s.Tokens.Add(token);
                return Ok(token);
            });

            // Devices (MobileDeviceApiService)
            Post("/MobileDeviceMobile/ActiveDeviceWithName", c =>
            {
                var d = c.Body<MobileDevice>();
                d.MobileDeviceGlobalId = Guid.NewGuid();
                d.DeviceName = c.Q("deviceName");
                d.UserGlobalId ??= c.User.UserGuid;
                s.Devices.Add(d);
                return Ok(d);
            });
            Post("/MobileDeviceMobile/UpdateDeviceWithName", c =>
            {
                var d = c.Body<MobileDevice>();
                int i = s.Devices.FindIndex(x => x.MobileDeviceGlobalId == d.MobileDeviceGlobalId);
                if (i < 0) return Fail(null, "The device is not known.");
                d.DeviceName = c.Q("deviceName");
                s.Devices[i] = d;
                return Ok(d);
            });
            Get("/MobileDeviceMobile/GetDeviceNameByMobileDevice", c => Device(c.G("mobileDeviceGlobalID")) is MobileDevice d ? Ok(d.DeviceName) : Fail(null, "The device is not known."));
            Get("/MobileDeviceMobile/GetMobileDevice", c => Device(c.G("mobileDeviceGlobalId")) is MobileDevice d ? Ok(d) : Fail(null, "The device is not known."));
            Post("/MobileDeviceMobile/UpdateNotificationToken", c =>
            {
                var d = Device(c.G("deviceGuid"));
                if (d == null) return Fail(false, "The device is not known.");
                d.NotificationToken = c.Q("notificationToken");
                d.UserGlobalId = c.G("userGuid");
                return Ok(true);
            }, open: true);

            MapRegistration();
            MapForgotPassword();
            Get("/ExceptionTest/GetException", c => throw new InvalidOperationException("Exception test: the server failed on purpose."));
        }

        private static Version Full(Version v) => new Version(v.Major, v.Minor, Math.Max(0, v.Build), Math.Max(0, v.Revision));
        private MobileDevice Device(Guid g) => s.Devices.Find(d => d.MobileDeviceGlobalId == g);
        private static object AuthReply(AuthStatus status, object user = null) => new { AuthenticationStatus = status, AuthenticatedUser = user };

        /// <summary>Checks the account and password (or a token), then opens a cookie session for the client/division asked for.</summary>
        private Reply Login(Call c, UserAccount u, string password, bool byToken, Guid clientGuid, Guid divisionGuid)
        {
            AuthStatus status;
            if (u?.Password == null) status = AuthStatus.InvalidUserName;
            else if (u.IsLoginDisabled) status = AuthStatus.UserLoginDisabled;
            else if (u.IsLockedOut) status = AuthStatus.AccountLockedOut;
            else if (!byToken && u.Password != password)
            {
                u.IsLockedOut = ++u.FailedLogins >= 5;
                status = u.IsLockedOut ? AuthStatus.AccountLockedOut : AuthStatus.InvalidPassword;
            }
            else if (u.MustResetPassword) status = AuthStatus.RequireResetPwd;
            else if (u.PasswordExpired) status = AuthStatus.ExpiredPwd;
            else status = AuthStatus.Success;
            if (status != AuthStatus.Success) return Fail(AuthReply(status), status switch
            {
                AuthStatus.InvalidUserName => "The login name is not known.", AuthStatus.UserLoginDisabled => "The login is disabled.",
                AuthStatus.AccountLockedOut => "The account is locked.", AuthStatus.InvalidPassword => "The password is incorrect.",
                AuthStatus.RequireResetPwd => "The password must be changed.", _ => "The password has expired.",
            });

            u.FailedLogins = 0;
            var client = clientGuid != Guid.Empty ? s.Client(clientGuid) : s.Client(u.Clients.FirstOrDefault());
            if (client == null || !u.Clients.Contains(client.GlobalIdentification))
                return Fail(AuthReply(AuthStatus.UnknownError), "You have no access to this client.");
            var division = divisionGuid != Guid.Empty ? client.Divisions.Find(d => d.GlobalIdentification == divisionGuid)
                : client.Divisions.Find(d => u.Employments.Any(e => e.DivisionGuid == d.GlobalIdentification)) ?? client.Divisions.FirstOrDefault();
            if (divisionGuid != Guid.Empty && division == null)
                return Fail(AuthReply(AuthStatus.UnknownError), "The division does not belong to this client.");

            c.StartSession(u, client.GlobalIdentification, division?.GlobalIdentification ?? Guid.Empty);
            var employment = division == null ? null : u.Employments.Find(e => e.DivisionGuid == division.GlobalIdentification);
            return Ok(AuthReply(AuthStatus.Success, new
            {
                CanPunchIn = division?.ArePunchActionsEnabled ?? false,
                DivisionSchedulingType = division?.SchedulingOption,
                EmployeeGuid = employment?.EmployeeGuid,
                u.EmployeePersonalGuid,
                u.FirstName,
                u.IsMobileAdmin,
                IsMobilePendingPunchAllowed = division?.IsMobilePendingPunchAllowed ?? false,
                u.LastName,
                u.LoginName,
                ProfilePicturePath = (string)null,
                u.Username,
                UserPin = (int?)null,
                UserGuid = (Guid?)u.UserGuid,
            }));
        }

        /// <summary>The password policy; null when the new password is acceptable, else the rule it breaks.</summary>
        private static string PasswordRule(string password, string confirmation, string old)
        {
            if (string.IsNullOrEmpty(password)) return "A new password is required.";
            if (password != confirmation) return "The new passwords do not match.";
            if (password == old) return "The new password must differ from the old one.";
            if (password.Length < 8) return "The password must have at least 8 characters.";
            if (!password.Any(char.IsDigit) || !password.Any(char.IsUpper) || !password.Any(char.IsLower))
                return "The password must contain a digit, an upper-case and a lower-case letter.";
            if (Regex.IsMatch(password, @"(.)\1{3}")) return "The password must not repeat a character 4 or more times in a row.";
            return null;
        }

        // Self-registration (UserRegistrationApiService)
        private void MapRegistration()
        {
            object Verification(int status, List<Client> clients = null, bool existing = false)
                => new { UserRegistrationVerificationStatus = status, Clients = clients?.Select(cl => new { cl.CorporateName, cl.Description, cl.GlobalIdentification, cl.IsSsoClient, cl.Name }).ToList(), IsExistingPortalUser = existing };
            object CodeCheck(Guid? ssr, int status) => new { SelfServiceRegistrationGuid = ssr, Status = status };
            RegistrationCode Registration(Guid g) => s.RegistrationCodes.Find(r => r.RegistrationGuid == g && !r.Used);

            Post("/UserRegistration/VerifyEmailAddress", c =>
            {
                var email = c.Body<EmailBody>().EmailAddress?.Trim();
                if (string.IsNullOrEmpty(email) || !email.Contains('@')) return Fail(Verification(4), "A valid e-mail address is required.");
                var u = s.Users.Find(x => Same(x.Email, email));
                if (u == null) return Fail(Verification(3), "No employee has this e-mail address.");
                if (u.IsMobileRegistered) return Fail(Verification(2), "This e-mail address is already registered.");
                return Ok(Verification(1, u.Clients.Select(s.Client).Where(cl => cl != null).ToList(), u.Password != null));
            }, open: true);
            Post("/UserRegistration/SendVerificationEmail", c =>
            {
                var email = c.Q("emailAddress")?.Trim();
                var clientGuid = c.G("clientGuid");
                var u = s.Users.Find(x => Same(x.Email, email));
                if (u == null || u.IsMobileRegistered || !u.Clients.Contains(clientGuid))
                    return Fail("No registration can be started for this e-mail address and client.", "No registration can be started for this e-mail address and client.");
                var code = new string(Enumerable.Range(0, 6).Select(_ => "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[Rng.Next(32)]).ToArray());
                s.RegistrationCodes.Add(new RegistrationCode { Email = u.Email, ClientGuid = clientGuid, Code = code, Expires = c.Now.AddMinutes(30) });
                Mail(u.Email, "Your Lorvavan registration code", $"Hello {u.FirstName},\n\nyour registration code is {code}. It is valid for 30 minutes.", code);
                return Ok("A verification code was sent.");
            }, open: true);
            Get("/UserRegistration/VerifyRegistrationCode", c =>
            {
                var email = c.Q("emailAddress")?.Trim();
                var rc = s.RegistrationCodes.LastOrDefault(r => Same(r.Email, email) && !r.Used);
                if (rc == null || !Same(rc.Code, c.Q("code"))) return Fail(CodeCheck(null, 3), "The code is not valid.");
                if (rc.Expires < c.Now) return Fail(CodeCheck(null, 2), "The code has expired.");
                rc.RegistrationGuid ??= Guid.NewGuid();
                return Ok(CodeCheck(rc.RegistrationGuid, 1));
            }, open: true);
            Get("/UserRegistration/GetSecurityQuestions", c => Ok(s.SecurityQuestions), open: true);
            Get("/UserRegistration/GetTermsAndConditionsText", c => Ok(s.TermsAndConditions), open: true);
            Get("/UserRegistration/GetTermsAndConditionsPdf", c => Reply.Bytes(Pdf.Make("Terms and Conditions", Pdf.Wrap(s.TermsAndConditions, 90)), "application/pdf"), open: true);
            Post("/UserRegistration/VerifyUserPassword", c =>
            {
                var b = c.Body<LoginBody>();
                var u = s.UserByLogin(b.Username);
                return u?.Password != null && u.Password == b.Password ? Ok(true) : Fail(false, "The e-mail address or the password is incorrect.");
            }, open: true);
            Post("/UserRegistration/FinalizeNewUserRegistration", c =>
            {
                var b = c.Body<FinalizeBody>();
                var rc = Registration(b.SelfServiceRegistrationGuid);
                var u = rc == null ? null : s.Users.Find(x => Same(x.Email, rc.Email));
                string error = u == null ? "The registration was not found or is already finished."
                    : u.Password != null ? "This person already has a portal login."
                    : string.IsNullOrWhiteSpace(b.SecurityQuestion) || string.IsNullOrWhiteSpace(b.SecurityAnswer) ? "A security question and its answer are required."
                    : PasswordRule(b.Password, b.Password, null);
                if (error != null) return Fail(error, error);
                u.Password = b.Password;
                u.SecurityQuestion = b.SecurityQuestion;
                u.SecurityAnswer = b.SecurityAnswer;
                u.LoginName ??= u.Email;
                Register(u, rc);
                return Ok("ssr." + Guid.NewGuid().ToString("N"));
            }, open: true);
            Post("/UserRegistration/FinalizeExistingUserRegistration", c =>
            {
                var b = c.Body<FinalizeBody>();
                var rc = Registration(b.SelfServiceRegistrationGuid);
                var u = rc == null ? null : s.Users.Find(x => Same(x.Email, rc.Email));
                if (u == null) return Fail(false, "The registration was not found or is already finished.");
                if (u.Password == null || u.Password != b.Password) return Fail(false, "The password is incorrect.");
                Register(u, rc);
                return Ok(true);
            }, open: true);
        }

        private static void Register(UserAccount u, RegistrationCode rc)
        {
            u.IsMobileRegistered = true;
            if (!u.Clients.Contains(rc.ClientGuid)) u.Clients.Add(rc.ClientGuid);
            rc.Used = true;
        }

        // Forgotten password (ForgotPasswordApiService): all GET; the client reads only the payload.
        private void MapForgotPassword()
        {
            PasswordRecovery Recovery(Call c) => s.Recoveries.Find(r => r.Guid == c.G("userPasswordRecoveryGuid"));

            Get("/ForgotPassword/SendForgotPasswordEmail", c =>
            {
                var login = c.Q("loginName");
                var u = s.UserByLogin(login);
                if (u?.Password == null) return Fail(0, "No account has this login name.");
                if (string.IsNullOrEmpty(u.Email)) return Fail(2, "The account has no e-mail address.");
                var r = new PasswordRecovery { Guid = Guid.NewGuid(), UserGuid = u.UserGuid, Expires = c.Now.AddHours(24) };
                s.Recoveries.Add(r);
                var host = u.Clients.Select(s.Client).Where(cl => cl != null).SelectMany(cl => cl.Domains).Select(d => d.DomainName).FirstOrDefault() ?? "portal.lorvavan.example";
                Mail(u.Email, "Reset your Lorvavan password",
                    $"Hello {u.FirstName},\n\nto choose a new password, open this link on your phone within 24 hours:\nhttps://{host}/ForgotPasswordSecurityQuestion/{r.Guid}/Verify", r.Guid.ToString());
                return Ok(1);
            }, open: true);
            Get("/ForgotPassword/GetSecurityQuestion", c =>
            {
                object Answer(string question, int status) => new { SecurityQuestion = question, Status = status };
                var r = Recovery(c);
                if (r == null) return Fail(Answer(null, 0), "The link is not valid.");
                if (r.Used || r.Expires < c.Now) return Fail(Answer(null, 1), "The link has expired.");
                var u = s.User(r.UserGuid);
                return u == null ? Fail(Answer(null, 2), "The user does not exist.") : Ok(Answer(u.SecurityQuestion, 3));
            }, open: true);
            Get("/ForgotPassword/ValidateAnswer", c =>
            {
                var r = Recovery(c);
                var u = r == null ? null : s.User(r.UserGuid);
                int result = r == null ? 2 : r.Used || r.Expires < c.Now ? 1 : u == null ? 5 : u.IsLoginDisabled ? 4 : !Same(u.SecurityAnswer, c.Q("answer")) ? 0 : 3;
                if (result != 3) return Fail(result, "The answer could not be accepted.");
                r.AnswerValidated = true;
                return Ok(3);
            }, open: true);
            Get("/ForgotPassword/UpdatePassword", c =>
            {
                var r = Recovery(c);
                var u = r == null ? null : s.User(r.UserGuid);
                int result = r == null || !r.AnswerValidated ? 0 : r.Used || r.Expires < c.Now ? 1 : u == null ? 2 : 3;
                if (result != 3) return Fail(result, "The password could not be changed.");
                u.Password = c.Q("newPassword");
                u.MustResetPassword = u.PasswordExpired = u.IsLockedOut = false;
                u.FailedLogins = 0;
                r.Used = true;
                return Ok(3);
            }, open: true);
        }
    }
}
