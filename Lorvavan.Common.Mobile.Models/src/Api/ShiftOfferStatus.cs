/*
 * Six offer states with values 0 to 5; New is 0, the default.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum ShiftOfferStatus
    {
        New,
        Pending,
        Approved,
        Declined,
        Rejected,
        Closed
    }
}
