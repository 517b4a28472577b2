using System;
using System.Collections.Generic;
using System.Linq;
using AndroidHost;
using LorvavanServer;
using Xamarin.Essentials;
using Xunit;
using ApiShiftOffer = Lorvavan.Common.Mobile.Models.Api.ShiftOffer;

namespace Lorvavan.Tests
{
    /// <summary>Steps of the shift offer tests: a device activated through the screens up to Home; finding an offer's row.</summary>
    static class ShiftOffersSteps
    {
        public static Phone ActivatedAtHome(ServerFixture server, string user)
        {
            var phone = ActivationSteps.NewPhone(server);
            ActivationSteps.Activate(phone, server, user, "North Clinic", pin: null);
            // The phone is handed back only once Home has settled, so the caller's first tap lands
            // on a stable screen.
            Still(phone);
            return phone;
        }

        /// <summary>Waits until the screen has stayed the same for 0.4 s, as the console host does before a command.</summary>
        public static ScreenShot Still(Phone phone)
        {
            // The predicate keeps state between calls: any change of text resets since, so it
            // turns true only after 400 ms with no change.
            string last = null;
            DateTime since = DateTime.UtcNow;
            return phone.WaitFor(s =>
            {
                if (s.Text != last) { last = s.Text; since = DateTime.UtcNow; }
                // For example, if the text changes at 0 ms and again at 300 ms, the first check
                // that passes comes after 700 ms.
                return DateTime.UtcNow - since > TimeSpan.FromMilliseconds(400);
            });
        }

        /// <summary>The number of the offer's list row (or of its message icon, "Image").</summary>
        public static string Row(ScreenShot shot, Guid offer, string label = null) => shot.Targets.First(t => t.Kind == TargetKind.Tile
            && (label == null || t.Label == label) && (t.Element.BindingContext as ApiShiftOffer)?.GlobalIdentification == offer).Number.ToString();

        public static ShiftOffer Held(ServerFixture server, Guid offer)
        {
            // Single throws if the offer id is missing or appears twice.
            lock (server.State) return server.State.ShiftOffers.Single(o => o.GlobalIdentification == offer);
        }
    }

    public class ShiftOffersTests
    {
        [Fact]
        public void EmployeeReadsOpensMapsAndAcceptsAShiftOffer()
        {
            using var server = new ServerFixture();
            using var phone = ShiftOffersSteps.ActivatedAtHome(server, Seeded.Employee);
            phone.Tap("My shift offers");
            // The list counts as loaded once a row shows the New status.
            phone.WaitFor(s => s.Page?.GetType().Name == "MyShiftOffersIndexView" && s.Text.Contains("| New"));
            var list = ShiftOffersSteps.Still(phone);

            // The "Image" label picks the message icon in the offer's row, and tapping it shows
            // the offer's message in a dialog.
            phone.Tap(ShiftOffersSteps.Row(list, Seeded.NewOffer, "Image"));
            Assert.Contains("Cover for a colleague on the early shift.", phone.WaitFor(s => s.HasDialog).Text);
            phone.Tap("OK");

            // A new settled screenshot is read after the dialog closes, so the row number belongs
            // to the current screen.
            phone.Tap(ShiftOffersSteps.Row(ShiftOffersSteps.Still(phone), Seeded.NewOffer));
            phone.WaitFor(s => s.Page?.GetType().Name == "MyShiftOfferDetailsView" && s.Find("Accept") != null);
            phone.WaitFor(_ => ShiftOffersSteps.Held(server, Seeded.NewOffer).ReadByEmployee); // marked read once loaded

            phone.Tap("Map");
            phone.WaitFor(_ => DeviceStandIn.Requests.Contains("map opened at 120 Harbour Street, Springfield, IL 62701"));

            phone.Tap("Accept");
            // After Accept, the details page shows Pending and no longer offers Accept.
            var details = phone.WaitFor(s => s.Find("Accept") == null && s.Text.Contains("Pending"));
            Assert.Null(details.Find("Decline"));
            var held = ShiftOffersSteps.Held(server, Seeded.NewOffer);
            Assert.Equal(OfferStatus.Pending, held.Status);
            Assert.NotNull(held.EmployeeResponseDate);

            phone.Do(system => system.Back());
            phone.WaitFor(s => s.Page?.GetType().Name == "MyShiftOffersIndexView");
            list = ShiftOffersSteps.Still(phone);
            // The row label ending in the new status shows that the list reloaded after going
            // back.
            Assert.EndsWith("| Pending", list.Targets.First(t => t.Number.ToString() == ShiftOffersSteps.Row(list, Seeded.NewOffer)).Label);
        }

        [Fact]
        public void AnOfferAlreadyAnsweredShowsNoAcceptOrDecline()
        {
            using var server = new ServerFixture();
            using var phone = ShiftOffersSteps.ActivatedAtHome(server, Seeded.Employee);
            phone.Tap("My shift offers");
            phone.WaitFor(s => s.Text.Contains("| Pending"));
            phone.Tap(ShiftOffersSteps.Row(ShiftOffersSteps.Still(phone), Seeded.AcceptedOffer));
            phone.WaitFor(s => s.Page?.GetType().Name == "MyShiftOfferDetailsView" && s.Text.Contains("Pending"));
            // The screen is allowed to settle so that the missing buttons are not checked before
            // the page has finished building.
            ShiftOffersSteps.Still(phone);
            Assert.Null(phone.Screen.Find("Accept"));
            Assert.Null(phone.Screen.Find("Decline"));
        }

        [Fact]
        public void MobileAdminApprovesAnOfferTheEmployeeAccepted()
        {
            using var server = new ServerFixture();
            using var phone = ShiftOffersSteps.ActivatedAtHome(server, Seeded.Admin);
            phone.Tap("Shift offers (admin)");
            phone.WaitFor(s => s.Text.Contains("| Pending"));
            phone.Tap(ShiftOffersSteps.Row(ShiftOffersSteps.Still(phone), Seeded.AcceptedOffer));
            phone.WaitFor(s => s.Page?.GetType().Name == "AdminShiftOfferDetailsView" && s.Find("Approve") != null);
            // Opening the details marks the offer as read by the supervisor on the server.
            phone.WaitFor(_ => ShiftOffersSteps.Held(server, Seeded.AcceptedOffer).ReadBySupervisor);

            phone.Tap("Approve");
            var details = phone.WaitFor(s => s.Find("Approve") == null && s.Text.Contains("Approved"));
            Assert.Null(details.Find("Decline"));
            var held = ShiftOffersSteps.Held(server, Seeded.AcceptedOffer);
            Assert.Equal(OfferStatus.Approved, held.Status);
            Assert.NotNull(held.SupervisorResponseDate);
        }

        [Fact]
        public void AnOfferNoEmployeeAnsweredShowsNoApproveOrDecline()
        {
            using var server = new ServerFixture();
            using var phone = ShiftOffersSteps.ActivatedAtHome(server, Seeded.Admin);
            phone.Tap("Shift offers (admin)");
            phone.WaitFor(s => s.Text.Contains("| New"));
            phone.Tap(ShiftOffersSteps.Row(ShiftOffersSteps.Still(phone), Seeded.NewOffer));
            phone.WaitFor(s => s.Page?.GetType().Name == "AdminShiftOfferDetailsView" && s.Text.Contains("Emma Employee"));
            ShiftOffersSteps.Still(phone);
            Assert.Null(phone.Screen.Find("Approve"));
            Assert.Null(phone.Screen.Find("Decline"));
            // With no employee answer, the admin's visit leaves the status at New.
            Assert.Equal(OfferStatus.New, ShiftOffersSteps.Held(server, Seeded.NewOffer).Status);
        }
    }
}
