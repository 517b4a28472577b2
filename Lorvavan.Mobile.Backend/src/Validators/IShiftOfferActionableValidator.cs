/*
 * Contract deciding whether an admin or a user can respond to a ShiftOffer.
 */
using System;

using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IShiftOfferActionableValidator
    {
        Boolean CanAdminRespond(ShiftOffer shiftOffer);
        Boolean CanUserRespond(ShiftOffer shiftOffer);
    }
}
