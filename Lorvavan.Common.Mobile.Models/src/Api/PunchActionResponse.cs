/*
 * Shared base for punch results: a success flag plus a status value.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public abstract class PunchActionResponse
    {
        public bool IsSuccessful { get; set; }
        public SchedulePunchResponse Status { get; set; }
    }
}
