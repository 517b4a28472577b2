// Stand-in for the Lorvavan API server: its in-memory state. The classes carry the wire field names the client
// reads (003 Api/ApiResponses); fields the client does not know (EmployeeGuid, DivisionGuid...) are server-side
// and ignored by the client's Newtonsoft reader. Enum values are the client's integers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorvavanServer
{
    public enum ScheduleState { NotSignedIn = 0, SignedIn = 1, SignedOut = 2, MealStarted = 3, BreakStarted = 4, Confirmed = 5, Rejected = 6 }
    public enum OfferStatus { New = 0, Pending = 1, Approved = 2, Declined = 3, Rejected = 4, Closed = 5 }
    public enum AuthStatus { Success = 0, InvalidUserName = 1, InvalidPassword = 2, AccountLockedOut = 3, UserLoginDisabled = 5, RequireResetPwd = 6, ExpiredPwd = 7, UnknownError = 10 }
    public enum PunchStatus
    {
        OnTime = 1, Late = 2, TooLate = 3, Early = 4, TooEarly = 5, NoMeal = 6, NotMealedIn = 7, NoBreak = 8,
        MobileSelfServicePunchActionNotAllowed = 11, PunchAlreadyExists = 12, InvalidPunch = 15, NoScheduleFound = 16,
        LogNotFound = 17, EmployeeNotFound = 23, InvalidFormat = 24, ClockedOut = 27, WrongSchedulingOption = 28,
        DeviceLocationNotProvided = 34
    }

    public class ServerState
    {
        public string MinimumAppVersion = "1.0.0";
        public string TermsAndConditions = "";
        public List<string> SecurityQuestions = new();
        public List<Client> Clients = new();
        public List<UserAccount> Users = new();
        public List<MySchedule> Schedules = new();
        public List<MyTimeEntry> TimeEntries = new();
        public List<ShiftOffer> ShiftOffers = new();
        public List<PortalNotification> Notifications = new();
        public List<PayStatement> PayStatements = new();
        // Made while running.
        public List<AuthenticationToken> Tokens = new();
        public List<MobileDevice> Devices = new();
        public List<PunchRecord> Punches = new();
        public List<PasswordRecovery> Recoveries = new();
        public List<RegistrationCode> RegistrationCodes = new();
        public List<SentEmail> Emails = new();
        public List<LogUpload> LogUploads = new();
        public Dictionary<string, Session> Sessions = new();
        /// <summary>The server's clock (local wall-clock time, as the app shows it); tests may replace it.</summary>
        [System.Text.Json.Serialization.JsonIgnore] public Func<DateTime> Clock = () => DateTime.Now;
        [System.Text.Json.Serialization.JsonIgnore] public Action<string> Log = Console.WriteLine;

        public DateTime Now => Trim(Clock());
        public static DateTime Trim(DateTime t) => new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);
        public UserAccount User(Guid userGuid) => Users.Find(u => u.UserGuid == userGuid);
        public Client Client(Guid clientGuid) => Clients.Find(c => c.GlobalIdentification == clientGuid);
        public Division Division(Guid divisionGuid) => Clients.SelectMany(c => c.Divisions).FirstOrDefault(d => d.GlobalIdentification == divisionGuid);
        public UserAccount UserByLogin(string login) => Users.Find(u => string.Equals(u.LoginName, login, StringComparison.OrdinalIgnoreCase) || string.Equals(u.Email, login, StringComparison.OrdinalIgnoreCase));
    }

    public class Session { public string Id; public Guid UserGuid; public Guid ClientGuid; public Guid DivisionGuid; public string PortalHost; }
    public class SentEmail { public string To; public string Subject; public string Body; public string Token; public DateTime Sent; }
    public class PunchRecord { public Guid TargetGuid; public string Action; public DateTime Time; public Guid MobileDeviceGuid; public double Latitude; public double Longitude; }
    public class PasswordRecovery { public Guid Guid; public Guid UserGuid; public DateTime Expires; public bool AnswerValidated; public bool Used; }
    public class RegistrationCode { public string Email; public Guid ClientGuid; public string Code; public DateTime Expires; public Guid? RegistrationGuid; public bool Used; }
    public class LogUpload { public DateTime Received; public string UserLoginName; public string UserMessage; public string AppVersion; public int LogBytes; public int ScreenshotBytes; public LogFileBody Body; }

    public class Client
    {
        public string CorporateName, Description, Name;
        public Guid GlobalIdentification;
        public bool IsSsoClient;
        public List<string> PurchasedModules = new();
        public List<Domain> Domains = new();
        public List<Division> Divisions = new();
    }
    public class Domain { public string DomainName, DomainType; public Guid GlobalIdentification; }
    public class Division
    {
        public bool ArePunchActionsEnabled;
        public string DivisionName, DivisionNo;
        public Guid? EmployeeGlobalId;
        public Guid GlobalIdentification;
        public bool IsMobilePendingPunchAllowed;
        public string SchedulingOption;
        public string DomainName; // server-side: the portal host (domain) the division is served under; null = all
    }

    public class UserAccount
    {
        public Guid UserGuid;
        public string LoginName, Email, Username, FirstName, LastName;
        public string Password; // null: no portal login yet (may self-register)
        public bool IsMobileAdmin, MustResetPassword, PasswordExpired, IsLockedOut, IsLoginDisabled, IsMobileRegistered = true;
        public int FailedLogins;
        public string SecurityQuestion, SecurityAnswer;
        public Guid? EmployeePersonalGuid;
        public List<Guid> Clients = new();
        public List<Employment> Employments = new();
        public string FullName => FirstName + " " + LastName;
    }
    public class Employment
    {
        public Guid EmployeeGuid, DivisionGuid;
        public string Position, Worksite, AddressLine1, AddressLine2, City, State, ZipCode;
    }

    public class Break { public DateTime? StartTime, EndTime; }
    public class MySchedule
    {
        public string AddressLine1, AddressLine2;
        public List<Break> Breaks = new();
        private bool canCreateShiftRemovalRequest;
        /// <summary>As the server decides it: no removal can be requested while one is pending.</summary>
        public bool CanCreateShiftRemovalRequest { get => canCreateShiftRemovalRequest && !HasPendingShiftRemovalRequest; set => canCreateShiftRemovalRequest = value; }
        public string City;
        public ScheduleState ConfirmationState;
        public DateTime EndTime;
        public Guid GlobalIdentification;
        public bool HasPendingShiftRemovalRequest, IsBreakEnabled, IsMealEnabled, IsPermanent;
        public DateTime? MealEndTime, MealStartTime;
        public string Position;
        public DateTime? PunchInAllowTimeEnd, PunchInAllowTimeFront, PunchInTime, PunchOutAllowTimeEnd, PunchOutAllowTimeFront, PunchOutTime;
        public DateTime StartTime;
        public string State, Worksite, ZipCode;
        public Guid EmployeeGuid; // server-side owner
    }
    public class MySchedulePunchActionResponse { public MySchedule MySchedule; public bool IsSuccessful; public PunchStatus Status; }

    public class MyTimeEntry
    {
        public Guid GlobalIdentification;
        public string Position;
        public DateTime? PunchInTime, PunchOutTime, MealStartTime, MealEndTime;
        public string Worksite, AddressLine1, AddressLine2, City, State, ZipCode;
        public Guid EmployeeGuid; // server-side owner
    }
    public class MyTimeEntryPunchActionResponse { public MyTimeEntry MyTimeEntry; public bool IsSuccessful; public PunchStatus Status; }

    public class ShiftOffer
    {
        public string AddressLine1, AddressLine2, City;
        public DateTime CreationDate;
        public string EmployeeDeclineReason;
        public DateTime? EmployeeResponseDate;
        public Guid GlobalIdentification;
        public bool IsPermanent;
        public string OfferMessage, Position;
        public DateTime? PublishDate;
        public string Recipient;
        public DateTime ShiftEnd, ShiftStart;
        public string State;
        public OfferStatus Status;
        public string SupervisorDeclineReason;
        public DateTime? SupervisorResponseDate;
        public string Worksite, ZipCode;
        public Guid EmployeeGuid, DivisionGuid; // server-side: the employee it is offered to, and its division
        public bool ReadByEmployee, ReadBySupervisor;
    }

    public class PortalNotification
    {
        public DateTime? ExpirationDate;
        public bool IsImportant, IsRead;
        public string Message;
        public Guid NotificationGlobalId;
        public string Sender;
        public DateTime ReceivedDate;
        public Guid UserGuid; // server-side: addressee
    }

    public class PayStatement
    {
        public DateTime? CheckDate;
        public decimal CheckNo;
        public string DivisionName;
        public decimal Earn;
        public Guid GlobalIdentification;
        public string Method;
        public decimal Net;
        public DateTime PeriodStart, PeriodEnd;
        public decimal TotalHours, VoucherNo;
        public List<Deduction> Deductions = new();
        public List<Earning> Earnings = new();
        public List<Payment> Payments = new();
        public List<Tax> Taxes = new();
        public Guid UserGuid; // server-side: whose statement
    }
    public class Deduction { public decimal Amount; public string DeductionNo; public Guid GlobalIdentification; }
    public class Earning { public decimal Amount, DefRate; public Guid GlobalIdentification; public string Intext, PayTypeNo; public decimal Units; }
    public class Payment { public string AccountType, AccountNumber, ActualMethod; public Guid GlobalIdentification; public decimal Amount; }
    public class Tax { public decimal Amount; public Guid GlobalIdentification; public string TaxDescription; }

    public class AuthenticationToken { public Guid AuthenticationTokenGlobalId; public DateTime? ExpirationDate; public Guid UserGuid; }
    public class MobileDevice
    {
        public Guid MobileDeviceGlobalId;
        public int DeviceType, OsType;
        public string OsVersion;
        public Guid ClientsGlobalId, OLocationGlobalId;
        public bool IsKiosk, IsActive;
        public Guid? UserGlobalId;
        public string NotificationToken;
        public Guid OLocatioinGlobalID;
        public int OS_Type;
        public string OS_Version;
        public string DeviceName; // server-side: the name given on activation
    }

    // Request bodies (names as the client's Newtonsoft writes them).
    public class LoginBody { public Guid TokenGuid, ClientGuid, DivisionGuid; public string Username, Password; }
    public class ResetPasswordBody { public string LoginName, OldPassword, NewPassword, ConfirmNewPassword; }
    public class EmailBody { public string EmailAddress; }
    public class FinalizeBody { public string Password, SecurityAnswer, SecurityQuestion; public Guid SelfServiceRegistrationGuid; }
    public class LogFileBody
    {
        public string AppBuildNumber, AppPackageName, AppVersion, ClientName, DeviceTimeZone, DivisionName, MobileDeviceMake,
            MobileDeviceModel, MobileDeviceOperatingSystemVersion, MobileDevicePlatform, UserLoginName, UserMessage;
        public Guid? ClientGuid, DivisionGuid, MobileDeviceGuid, UserGuid;
        public byte[] LogFileData, ScreenshotImageData;
        public long SubmissionTimestampUtc;
    }
}
