/*
 * Checks how FullAddress joins a schedule's or shift offer's address parts with
 * Environment.NewLine: a blank second line is skipped, and the city, state and zip line is dropped
 * when the zip code is missing.
 */
using System;
using Lorvavan.Common.Mobile.Models.Api;
using Xunit;

namespace Lorvavan.Tests
{
    public class ModelsAddressTests
    {
        [Fact]
        public void ScheduleAddressSkipsBlankLineAndKeepsCityLine()
        {
            var schedule = new MySchedule { AddressLine1 = "12 Main St", AddressLine2 = "", City = "Springfield", State = "IL", ZipCode = "62701" };

            Assert.Equal("12 Main St" + Environment.NewLine + "Springfield, IL 62701", schedule.FullAddress);
        }

        [Fact]
        public void OfferAddressDropsCityLineWhenZipIsMissing()
        {
            // The offer has a city and state but no ZipCode, so only the two street lines remain.
            var offer = new ShiftOffer { AddressLine1 = "1 Elm Rd", AddressLine2 = "Unit 4", City = "Springfield", State = "IL" };

            Assert.Equal("1 Elm Rd" + Environment.NewLine + "Unit 4", offer.FullAddress);
        }
    }
}
