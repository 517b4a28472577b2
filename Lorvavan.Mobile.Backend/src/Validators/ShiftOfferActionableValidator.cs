/*
 * Decides who may act on a shift offer. The employee may respond while the status is New and no
 * response date exists. An admin may respond only after that, while the offer is Pending. A null
 * offer yields false in both checks.
 */
using System;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class ShiftOfferActionableValidator : IShiftOfferActionableValidator
    {
        /// <summary>
        /// An admin may respond only after the employee has responded and while the offer is Pending.
        /// </summary>
        public Boolean CanAdminRespond(ShiftOffer shiftOffer)
        {
            if (shiftOffer == null)
                return false;

            Boolean hasUserResponded = shiftOffer.EmployeeResponseDate.HasValue;
            Boolean isOpen = shiftOffer.Status == ShiftOfferStatus.Pending;

            return hasUserResponded && isOpen;
        }

        public Boolean CanUserRespond(ShiftOffer shiftOffer)
        {
            if (shiftOffer == null)
                return false;

            // A set EmployeeResponseDate means the employee has already answered, so they cannot
            // respond again.
            Boolean hasUserResponded = shiftOffer.EmployeeResponseDate.HasValue;
            Boolean isNew = shiftOffer.Status == ShiftOfferStatus.New;

            return !hasUserResponded && isNew;
        }
    }
}
