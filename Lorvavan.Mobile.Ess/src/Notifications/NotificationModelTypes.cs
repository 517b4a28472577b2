/*
 * Model type names for notifications; each value is exactly its own constant's identifier, so it
 * can be matched as a plain string.
 */
namespace Lorvavan.Mobile.Ess.Notifications
{
    public static class NotificationModelTypes
    {
        public const string VW_API_ScheduleOccurrenceData_PostingOffer
            = "VW_API_ScheduleOccurrenceData_PostingOffer";

        public const string VW_API_SELF_MyShiftPost
            = "VW_API_SELF_MyShiftPost";
    }
}
