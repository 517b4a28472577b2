// Test helper: starts the stand-in Lorvavan server (stubs/LorvavanServer) in-process on a free loopback port,
// for the job tests. Use as an xunit fixture (IClassFixture<ServerFixture>) or `using var server = new ServerFixture();`.
using System;
using LorvavanServer;

namespace Lorvavan.Tests
{
    public sealed class ServerFixture : IDisposable
    {
        public LorvavanServerHost Server { get; }
        /// <summary>The value for the app's "Hostname" preference, e.g. http://127.0.0.1:41234 (no trailing slash).</summary>
        public string BaseUrl => Server.BaseUrl;
        /// <summary>What the server holds (schedules, offers, notifications, e-mails, punches...); lock (State) while the app may be calling.</summary>
        public ServerState State => Server.State;

        public ServerFixture() : this(null) { }

        /// <param name="dataFile">Another seed file; null uses the seed.json shipped with the server.</param>
        public ServerFixture(string dataFile)
        {
            Server = LorvavanServerHost.StartAsync(0, dataFile).GetAwaiter().GetResult();
            Server.State.Log = _ => { }; // keep the request log out of the test output; e-mails still go to the console
        }

        public void Dispose() => Server.Dispose();
    }

    /// <summary>The accounts and records of the shipped seed.json (stubs/LorvavanServer/seed.json).</summary>
    public static class Seeded
    {
        public const string Password = "Passw0rd!";
        public const string Employee = "employee@lorvavan.test";      // Northwind Care / North Clinic (ScheduleOnly), schedules, offers, 24 notifications, pay statements
        public const string TimeEntryUser = "timeentry@lorvavan.test"; // Northwind Care / Field Services (TimeEntryOnly, Mobile TLM)
        public const string Admin = "admin@lorvavan.test";             // mobile admin, Northwind Care + Southwind Retail (no Mobile Self Service)
        public const string MustReset = "reset@lorvavan.test";         // login answers RequireResetPwd(6)
        public const string LockedOut = "locked@lorvavan.test";        // login answers AccountLockedOut(3)
        public const string SsoUser = "sso@lorvavan.test";             // Eastwind Logistics (SSO client) / Central Depot (ScheduleAndTimeEntry)
        public const string NewHire = "newhire@lorvavan.test";         // no portal login yet: self-registration as a new user
        public const string PortalUser = "portal@lorvavan.test";       // portal login, not registered for mobile: self-registration as an existing user
        public const string SecurityAnswer = "Rex";                    // answer of every seeded user's security question

        public static readonly Guid NorthwindCare = Guid.Parse("c1000000-0000-4000-8000-000000000001");
        public static readonly Guid EastwindLogistics = Guid.Parse("c1000000-0000-4000-8000-000000000002");
        public static readonly Guid SouthwindRetail = Guid.Parse("c1000000-0000-4000-8000-000000000003");
        public static readonly Guid NorthClinic = Guid.Parse("d1000000-0000-4000-8000-000000000001");
        public static readonly Guid FieldServices = Guid.Parse("d1000000-0000-4000-8000-000000000002");
        public static readonly Guid EmployeeUserGuid = Guid.Parse("a1000000-0000-4000-8000-000000000001");
        /// <summary>The employee's shift running now (started an hour before the server started; punch-in allowed now).</summary>
        public static readonly Guid CurrentShift = Guid.Parse("5c000000-0000-4000-8000-000000000001");
        /// <summary>A New offer to the employee (answerable), and one the employee accepted (Pending: the admin can approve).</summary>
        public static readonly Guid NewOffer = Guid.Parse("0ff00000-0000-4000-8000-000000000001");
        public static readonly Guid AcceptedOffer = Guid.Parse("0ff00000-0000-4000-8000-000000000003");
    }
}
