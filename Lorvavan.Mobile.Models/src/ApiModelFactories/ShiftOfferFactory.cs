/*
 * Builds placeholder shift offers whose optional texts and text lengths switch on modulo tests of
 * the seed. The status is taken from the list of all ShiftOfferStatus values. Dates are relative
 * to now, and GetShiftOffers lazily yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class ShiftOfferFactory
    {
        public static ShiftOffer GetShiftOffer(int seed)
        {
            // Every third seed gets a suite line, every fourth an employee decline reason, odd
            // seeds an offer message and every fifth an extra long position. The shift starts seed
            // hours from now and ends twice that, so seed 3 runs from hour 3 to hour 6.
            var shiftOffer = new ShiftOffer
            {
                AddressLine1 = $"{seed} Fake St",
                AddressLine2 = seed % 3 == 0 ? $"Suite {seed}" : null,
                City = $"City{seed}",
                CreationDate = DateTime.Now.AddDays(-seed),
                EmployeeDeclineReason = seed % 4 == 0 ? $"Employee decline reason {seed}" : null,
                EmployeeResponseDate = DateTime.Now.AddMinutes(seed),
                GlobalIdentification = Guid.NewGuid(),
                IsPermanent = seed % 2 == 0,
                OfferMessage = seed % 2 != 0
                    ? $"Message {seed} is going to be a somewhat long string. It'll probably look a lot like this. Can you imagine it?"
                    : null,
                Position = seed % 5 == 0
                    ? $"Position {seed} - this is going to be a super duper extremely long position name that's used to test out the UI. I need to write some more text to make it a really long name."
                    : $"Position {seed}",
                PublishDate = DateTime.Now.AddDays(-seed),
                Recipient = $"Recipient {seed}",
                ShiftEnd = DateTime.Now.AddHours(seed * 2),
                ShiftStart = DateTime.Now.AddHours(seed),
                State = $"S{seed}",
                Status = SHIFT_OFFER_STATUSES.SafeGetAtIndex<ShiftOfferStatus>(seed),
                SupervisorDeclineReason = $"Supervisor decline reason {seed}",
                SupervisorResponseDate = DateTime.Now.AddMinutes(seed + 123),
                Worksite = $"Worksite {seed}",
                ZipCode = $"Z{seed}"
            };

            return shiftOffer;
        }

        /// <summary>
        /// Lazy, and yields nothing for a count of zero or less.
        /// </summary>
        public static IEnumerable<ShiftOffer> GetShiftOffers(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetShiftOffer(i + 1);
            }
        }

        /// <summary>
        /// Built once at type initialization and read by seed index for Status.
        /// </summary>
        private static readonly ShiftOfferStatus[] SHIFT_OFFER_STATUSES = EnumExtensions.ToList<ShiftOfferStatus>().ToArray();
    }
}
