// Stand-in for the Lorvavan API server: schedules and punches, time entries, shift offers (employee and admin),
// portal notifications and pay statements (what the client's API services in
// Lorvavan.Mobile.DataAccessLayer/src/Api call: MySchedules, MyTimeEntries, MyShiftOffers, AdminShiftOffers, PortalNotifications
// and PayStatements).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace LorvavanServer
{
    public partial class Api
    {
        private Employment Employment(Call c, Guid divisionGuid) => c.User.Employments.Find(e => e.DivisionGuid == divisionGuid);
        private bool IsMine(Call c, Guid employeeGuid) => c.User.Employments.Any(e => e.EmployeeGuid == employeeGuid);
        private Division DivisionOf(Guid employeeGuid) => s.Division(s.Users.SelectMany(u => u.Employments).FirstOrDefault(e => e.EmployeeGuid == employeeGuid)?.DivisionGuid ?? Guid.Empty);
        private static string Words(Enum e) => Regex.Replace(e.ToString(), "(?<=[a-z])([A-Z])", " $1") + ".";

        private void MapWork()
        {
            // Schedules (MySchedulesApiService)
            MySchedule Schedule(Call c) { var g = c.G("scheduleGuid"); return s.Schedules.Find(x => x.GlobalIdentification == g && IsMine(c, x.EmployeeGuid)); }
            Get("/MySchedules/Get", c =>
            {
                var e = Employment(c, c.G("divisionGuid"));
                return Ok(c.Page(s.Schedules.Where(x => x.EmployeeGuid == e?.EmployeeGuid).OrderBy(x => x.StartTime)));
            });
            Get("/MySchedules/GetDetails", c => Schedule(c) is MySchedule x ? Ok(x) : Fail(null, "The schedule was not found."));
            foreach (var action in new[] { "StartShift", "EndShift", "StartMeal", "EndMeal", "StartBreak", "EndBreak" })
            {
                Post("/MySchedules/" + action, c => SchedulePunch(c, Schedule(c), action, null));
                var pending = action.Insert(action.StartsWith("Start") ? 5 : 3, "Pending");
                Post("/MySchedules/" + pending, c => SchedulePunch(c, Schedule(c), action, action.StartsWith("Start") ? "pendingStartTime" : "pendingEndTime"));
            }
            Post("/MySchedules/CreateShiftRemovalRequest", c =>
            {
                var x = Schedule(c);
                if (x == null || !x.CanCreateShiftRemovalRequest || x.HasPendingShiftRemovalRequest) return Fail(false, "No removal can be requested for this shift.");
                x.HasPendingShiftRemovalRequest = true;
                return Ok(true);
            });
            Post("/MySchedules/CancelPendingShiftRemovalRequest", c =>
            {
                var x = Schedule(c);
                if (x == null || !x.HasPendingShiftRemovalRequest) return Fail(false, "This shift has no pending removal request.");
                x.HasPendingShiftRemovalRequest = false;
                return Ok(true);
            });

            // Time entries (MyTimeEntriesApiService)
            MyTimeEntry Entry(Call c) { var g = c.G("timeEntryGuid"); return s.TimeEntries.Find(x => x.GlobalIdentification == g && IsMine(c, x.EmployeeGuid)); }
            Get("/MyTimeEntries/Get", c =>
            {
                var e = Employment(c, c.G("divisionGuid"));
                return Ok(c.Page(s.TimeEntries.Where(x => x.EmployeeGuid == e?.EmployeeGuid).OrderByDescending(x => x.PunchInTime)));
            });
            Get("/MyTimeEntries/GetDetails", c => Entry(c) is MyTimeEntry x ? Ok(x) : Fail(null, "The time entry was not found."));
            Post("/MyTimeEntries/StartShift", c =>
            {
                var g = c.G("employeeGuid");
                var e = c.User.Employments.Find(x => x.EmployeeGuid == g);
                var d = e == null ? null : s.Division(e.DivisionGuid);
                PunchStatus? refusal = d == null ? PunchStatus.EmployeeNotFound
                    : !d.ArePunchActionsEnabled ? PunchStatus.MobileSelfServicePunchActionNotAllowed
                    : d.SchedulingOption is not ("TimeEntryOnly" or "ScheduleAndTimeEntry") ? PunchStatus.WrongSchedulingOption
                    : s.TimeEntries.Any(x => x.EmployeeGuid == g && x.PunchOutTime == null) ? PunchStatus.PunchAlreadyExists : null;
                var entry = refusal == null ? new MyTimeEntry
                {
                    GlobalIdentification = Guid.NewGuid(), EmployeeGuid = g, PunchInTime = c.Now, Position = e.Position, Worksite = e.Worksite,
                    AddressLine1 = e.AddressLine1, AddressLine2 = e.AddressLine2, City = e.City, State = e.State, ZipCode = e.ZipCode,
                } : null;
                return EntryPunch(c, entry, "StartShift", refusal, () => s.TimeEntries.Add(entry));
            });
            Post("/MyTimeEntries/EndShift", c =>
            {
                var x = Entry(c);
                return EntryPunch(c, x, "EndShift", x?.PunchOutTime != null ? PunchStatus.ClockedOut
                    : x?.MealStartTime != null && x.MealEndTime == null ? PunchStatus.NotMealedIn
                    : x != null && c.Now > x.PunchInTime?.AddHours(16) ? PunchStatus.TooLate : null, () => x.PunchOutTime = c.Now);
            });
            Post("/MyTimeEntries/StartMeal", c =>
            {
                var x = Entry(c);
                return EntryPunch(c, x, "StartMeal", x?.PunchOutTime != null ? PunchStatus.ClockedOut
                    : x?.MealStartTime != null ? PunchStatus.PunchAlreadyExists : null, () => x.MealStartTime = c.Now);
            });
            Post("/MyTimeEntries/EndMeal", c =>
            {
                var x = Entry(c);
                return EntryPunch(c, x, "EndMeal", x?.PunchOutTime != null ? PunchStatus.ClockedOut
                    : x?.MealStartTime == null || x.MealEndTime != null ? PunchStatus.NotMealedIn : null, () => x.MealEndTime = c.Now);
            });

            // Shift offers of the employee (MyShiftOffersApiService)
            ShiftOffer MyOffer(Call c) { var g = c.G("postOfferGuid"); return s.ShiftOffers.Find(o => o.GlobalIdentification == g && IsMine(c, o.EmployeeGuid)); }
            Get("/MyPostOffers/GetWithCascadingLocationInfo", c =>
            {
                var e = Employment(c, c.G("divisionGuid"));
                return Ok(c.Page(s.ShiftOffers.Where(o => o.EmployeeGuid == e?.EmployeeGuid && o.DivisionGuid == e.DivisionGuid && !(o.PublishDate > c.Now)).OrderBy(o => o.ShiftStart)));
            });
            Get("/MyPostOffers/GetDetails", c => MyOffer(c) is ShiftOffer o ? Ok(o) : Fail(null, "The shift offer was not found."));
            Post("/MyPostOffers/MarkAsRead", c => MyOffer(c) is ShiftOffer o ? Ok(o.ReadByEmployee = true) : Fail(false, "The shift offer was not found."));
            Post("/MyPostOffers/Accept", c => Answer(c, MyOffer(c), OfferStatus.Pending, null));
            Post("/MyPostOffers/Reject", c => Answer(c, MyOffer(c), OfferStatus.Rejected, "Declined by the employee."));
            Get("/MyPostOffers/CheckHasNewPostOfferInDivision", c =>
            {
                var e = Employment(c, c.G("divisionGuid"));
                return Ok(s.ShiftOffers.Any(o => o.EmployeeGuid == e?.EmployeeGuid && o.Status == OfferStatus.New && !o.ReadByEmployee));
            });

            // Shift offers for the mobile admin (AdminShiftOffersApiService)
            bool Administers(Call c, Guid divisionGuid) => c.User.IsMobileAdmin && c.User.Clients.Select(s.Client).Any(cl => cl?.Divisions.Any(d => d.GlobalIdentification == divisionGuid) == true);
            ShiftOffer AdminOffer(Call c, string key)
            {
                var g = c.G(key);
                return s.ShiftOffers.Find(o => o.GlobalIdentification == g && Administers(c, o.DivisionGuid))
                    ?? throw new ReplyException(Fail(key == "offerGuid" ? false : null, "The shift offer was not found, or you do not administer its division."));
            }
            Get("/PostOffers/GetWithCascadingLocationInfo", c =>
            {
                var g = c.G("divisionGuid");
                return Administers(c, g) ? Ok(c.Page(s.ShiftOffers.Where(o => o.DivisionGuid == g).OrderBy(o => o.ShiftStart)))
                    : Fail(new List<ShiftOffer>(), "You do not administer this division.");
            });
            Get("/PostOffers/GetDetails", c => Ok(AdminOffer(c, "postOfferGuid")));
            Post("/PostOffers/MarkAsRead", c => Ok(AdminOffer(c, "postOfferGuid").ReadBySupervisor = true));
            Post("/PostOffers/Approve", c => Decide(c, AdminOffer(c, "offerGuid"), true));
            Post("/PostOffers/Decline", c => Decide(c, AdminOffer(c, "offerGuid"), false));
            Get("/PostOffers/CheckHasNewPostOffersInDivision", c =>
            {
                var g = c.G("divisionGuid");
                return Ok(Administers(c, g) && s.ShiftOffers.Any(o => o.DivisionGuid == g && o.Status == OfferStatus.Pending && !o.ReadBySupervisor));
            });

            // Portal notifications (PortalNotificationsApiService), newest first
            IEnumerable<PortalNotification> Mine(Call c) => s.Notifications.Where(n => n.UserGuid == c.User.UserGuid).OrderByDescending(n => n.ReceivedDate);
            PortalNotification Notification(Call c) { var g = c.G("notificationGuid"); return Mine(c).FirstOrDefault(n => n.NotificationGlobalId == g); }
            Get("/PortalNotifications/GetNotifications", c => Ok(c.Page(Mine(c))));
            Get("/PortalNotifications/GetUnreadNotifications", c => Ok(c.Page(Mine(c).Where(n => !n.IsRead))));
            Get("/PortalNotifications/GetNotification", c => Notification(c) is PortalNotification n ? Ok(n) : Fail(null, "The notification was not found."));
            Post("/PortalNotifications/MarkAsRead", c => Notification(c) is PortalNotification n ? Ok(n.IsRead = true) : Fail(false, "The notification was not found."));
            Get("/PortalNotifications/GetUnreadNotificationCount", c => Ok((long)Mine(c).Count(n => !n.IsRead)));
            Get("/PortalNotifications/CheckHasUnreadNotifications", c => Ok(Mine(c).Any(n => !n.IsRead)));
            Get("/PortalNotifications/GetTotalNotificationCount", c => Ok((long)Mine(c).Count()));

            // Pay statements (PayStatementsApiService): per user, newest first; the PDF is made from the statement.
            PayStatement Statement(Call c) { var g = c.G("payStatementGuid"); return s.PayStatements.Find(p => p.GlobalIdentification == g && p.UserGuid == c.User.UserGuid); }
            Get("/PayStatements/GetStatements", c => Ok(c.Page(s.PayStatements.Where(p => p.UserGuid == c.User.UserGuid).OrderByDescending(p => p.CheckDate))));
            Get("/PayStatements/GetDetails", c => Statement(c) is PayStatement p ? Ok(p) : Fail(null, "The pay statement was not found."));
            Get("/PayStatements/DownloadPdf", c => Statement(c) is PayStatement p ? Reply.Bytes(Pdf.ForStatement(p, c.User), "application/pdf") : Reply.Http(404, "The pay statement was not found."));
        }

        /// <summary>A schedule punch: checks state and allowed windows, then records it and changes the schedule.</summary>
        private Reply SchedulePunch(Call c, MySchedule x, string action, string pendingTimeKey)
        {
            Reply Refuse(PunchStatus p) => Fail(new MySchedulePunchActionResponse { IsSuccessful = false, Status = p }, Words(p));
            if (x == null) return Refuse(PunchStatus.NoScheduleFound);
            var division = DivisionOf(x.EmployeeGuid);
            if (division?.ArePunchActionsEnabled == false) return Refuse(PunchStatus.MobileSelfServicePunchActionNotAllowed);
            double? lat = Coordinate(c.Q("latitude")), lng = Coordinate(c.Q("longitude"));
            if (lat == null || lng == null) return Refuse(PunchStatus.DeviceLocationNotProvided);
            var now = c.Now;
            var t = now;
            bool pending = pendingTimeKey != null;
            if (pending)
            {
                if (division?.IsMobilePendingPunchAllowed != true) return Refuse(PunchStatus.MobileSelfServicePunchActionNotAllowed);
                var parsed = DeviceTime(c.Q(pendingTimeKey), x.StartTime.Date, now);
                if (parsed == null) return Refuse(PunchStatus.InvalidFormat);
                if (parsed < x.StartTime.Date || parsed > now) return Refuse(PunchStatus.InvalidPunch);
                t = parsed.Value;
            }
            // Null bounds mean no window, as in the client's validator; pending punches correct the past and skip windows.
            PunchStatus? Window(DateTime? front, DateTime? end) => pending || front == null || end == null ? null : t < front ? PunchStatus.TooEarly : t > end ? PunchStatus.TooLate : null;
            PunchStatus? InShift() => Window(x.StartTime, x.EndTime);
            var state = x.ConfirmationState;
            var openBreak = x.Breaks.LastOrDefault(b => b.StartTime != null && b.EndTime == null);
            PunchStatus? refusal = action switch
            {
                "StartShift" => state != ScheduleState.NotSignedIn ? PunchStatus.PunchAlreadyExists : Window(x.PunchInAllowTimeFront, x.PunchInAllowTimeEnd),
                "EndShift" => state == ScheduleState.SignedOut ? PunchStatus.ClockedOut : state == ScheduleState.MealStarted ? PunchStatus.NotMealedIn
                    : state != ScheduleState.SignedIn || t < x.PunchInTime ? PunchStatus.InvalidPunch : Window(x.PunchOutAllowTimeFront, x.PunchOutAllowTimeEnd),
                "StartMeal" => !x.IsMealEnabled ? PunchStatus.NoMeal : state == ScheduleState.SignedOut ? PunchStatus.ClockedOut
                    : state != ScheduleState.SignedIn ? PunchStatus.InvalidPunch : x.MealStartTime != null ? PunchStatus.PunchAlreadyExists : InShift(),
                "EndMeal" => state != ScheduleState.MealStarted ? PunchStatus.NotMealedIn : t < x.MealStartTime ? PunchStatus.InvalidPunch : InShift(),
                "StartBreak" => !x.IsBreakEnabled ? PunchStatus.NoBreak : state == ScheduleState.SignedOut ? PunchStatus.ClockedOut
                    : state != ScheduleState.SignedIn || x.Breaks.Count(b => b.StartTime != null) >= 10 ? PunchStatus.InvalidPunch : InShift(),
                _ /* EndBreak */ => state != ScheduleState.BreakStarted || openBreak == null || t < openBreak.StartTime ? PunchStatus.InvalidPunch : InShift(),
            };
            if (refusal != null) return Refuse(refusal.Value);

            var result = PunchStatus.OnTime;
            switch (action)
            {
                case "StartShift": x.PunchInTime = t; x.ConfirmationState = ScheduleState.SignedIn; result = Timing(t, x.StartTime); break;
                case "EndShift": x.PunchOutTime = t; x.ConfirmationState = ScheduleState.SignedOut; result = Timing(t, x.EndTime); break;
                case "StartMeal": x.MealStartTime = t; x.ConfirmationState = ScheduleState.MealStarted; break;
                case "EndMeal": x.MealEndTime = t; x.ConfirmationState = ScheduleState.SignedIn; break;
                case "StartBreak":
                    x.Breaks.RemoveAll(b => b.StartTime == null && b.EndTime == null);
                    x.Breaks.Add(new Break { StartTime = t });
                    x.ConfirmationState = ScheduleState.BreakStarted;
                    break;
                default: openBreak.EndTime = t; x.ConfirmationState = ScheduleState.SignedIn; break;
            }
            s.Punches.Add(new PunchRecord { TargetGuid = x.GlobalIdentification, Action = pending ? action + " (pending)" : action, Time = t, MobileDeviceGuid = Guid.TryParse(c.Q("mobileDeviceGuid"), out var dg) ? dg : Guid.Empty, Latitude = lat.Value, Longitude = lng.Value });
            return Ok(new MySchedulePunchActionResponse { MySchedule = x, IsSuccessful = true, Status = result });
        }

        private static PunchStatus Timing(DateTime t, DateTime due) => (t - due).TotalMinutes > 5 ? PunchStatus.Late : (t - due).TotalMinutes < -5 ? PunchStatus.Early : PunchStatus.OnTime;

        /// <summary>A time-entry punch: refuses with the given reason, or applies the change and records it.</summary>
        private Reply EntryPunch(Call c, MyTimeEntry x, string action, PunchStatus? refusal, Action apply)
        {
            double? lat = Coordinate(c.Q("latitude")), lng = Coordinate(c.Q("longitude"));
            refusal = x == null ? refusal ?? PunchStatus.LogNotFound : refusal ?? (lat == null || lng == null ? PunchStatus.DeviceLocationNotProvided : null);
            if (refusal != null) return Fail(new MyTimeEntryPunchActionResponse { IsSuccessful = false, Status = refusal.Value }, Words(refusal.Value));
            apply();
            s.Punches.Add(new PunchRecord { TargetGuid = x.GlobalIdentification, Action = action, Time = c.Now, MobileDeviceGuid = Guid.TryParse(c.Q("mobileDeviceGuid"), out var dg) ? dg : Guid.Empty, Latitude = lat.Value, Longitude = lng.Value });
            return Ok(new MyTimeEntryPunchActionResponse { MyTimeEntry = x, IsSuccessful = true, Status = PunchStatus.OnTime });
        }

        /// <summary>The employee's answer to an offer: allowed only while it is New and unanswered.</summary>
        private Reply Answer(Call c, ShiftOffer o, OfferStatus status, string reason)
        {
            if (o == null) return Fail(false, "The shift offer was not found.");
            if (o.Status != OfferStatus.New || o.EmployeeResponseDate != null) return Fail(false, "This shift offer has already been answered.");
            if (o.ShiftStart < c.Now) return Fail(false, "This shift has already started.");
            o.Status = status;
            o.EmployeeResponseDate = c.Now;
            o.EmployeeDeclineReason = reason;
            return Ok(true);
        }

        /// <summary>The supervisor's decision on an accepted offer; approving puts the shift on the employee's schedule.</summary>
        private Reply Decide(Call c, ShiftOffer o, bool approve)
        {
            if (o.Status != OfferStatus.Pending || o.EmployeeResponseDate == null) return Fail(false, "Only an offer the employee has accepted can be approved or declined.");
            o.Status = approve ? OfferStatus.Approved : OfferStatus.Declined;
            o.SupervisorResponseDate = c.Now;
            if (!approve) o.SupervisorDeclineReason = "Declined by the supervisor.";
            else s.Schedules.Add(new MySchedule
            {
                GlobalIdentification = Guid.NewGuid(), EmployeeGuid = o.EmployeeGuid, StartTime = o.ShiftStart, EndTime = o.ShiftEnd, Position = o.Position,
                Worksite = o.Worksite, AddressLine1 = o.AddressLine1, AddressLine2 = o.AddressLine2, City = o.City, State = o.State, ZipCode = o.ZipCode,
                IsPermanent = o.IsPermanent, IsMealEnabled = true, IsBreakEnabled = true, CanCreateShiftRemovalRequest = true,
                PunchInAllowTimeFront = o.ShiftStart.AddMinutes(-30), PunchInAllowTimeEnd = o.ShiftStart.AddMinutes(30),
                PunchOutAllowTimeFront = o.ShiftEnd.AddMinutes(-30), PunchOutAllowTimeEnd = o.ShiftEnd.AddMinutes(60),
            });
            return Ok(true);
        }

        /// <summary>A coordinate as the device culture wrote it (decimal comma, Unicode minus allowed).</summary>
        private static double? Coordinate(string text)
            => double.TryParse(text?.Replace('\u2212', '-').Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : null;

        /// <summary>
        /// A time as DateTime.ToString() wrote it in the device's culture (d/m and m/d are ambiguous): of the readings in
        /// a few cultures, the first that lies between the shift's day and now wins.
        /// </summary>
        private static DateTime? DeviceTime(string text, DateTime earliest, DateTime now)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            text = text.Replace('\u202F', ' ').Replace('\u00A0', ' ');
            var readings = new List<DateTime>();
            foreach (var name in new[] { "", "en-US", "en-GB", "de-DE", "fr-FR", CultureInfo.CurrentCulture.Name })
            {
                try
                {
                    if (DateTime.TryParse(text, CultureInfo.GetCultureInfo(name), DateTimeStyles.AllowWhiteSpaces, out var t)) readings.Add(ServerState.Trim(t));
                }
                catch (CultureNotFoundException) { }
            }
            return readings.Count == 0 ? null : readings.Cast<DateTime?>().FirstOrDefault(t => t >= earliest && t <= now.AddMinutes(1)) ?? readings[0];
        }
    }
}
