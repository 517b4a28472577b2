/*
 * Fixed string names for division scheduling modes: schedule only, time entry only, both, or
 * unknown.
 */
namespace Lorvavan.Mobile.Models.Mobile
{
    public static class DivisionSchedulingTypes
    {
        public const string SCHEDULE_ONLY = "ScheduleOnly";
        public const string TIME_ENTRY_ONLY = "TimeEntryOnly";
        public const string SCHEDULE_AND_TIME_ENTRY = "ScheduleAndTimeEntry";
        public const string UNKNOWN = "Unknown";
    }
}
