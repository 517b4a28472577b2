/*
 * Adds a MySchedule payload to the shared punch action result fields.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public class MySchedulePunchActionResponse : PunchActionResponse
    {
        public MySchedule MySchedule { get; set; }
    }
}
