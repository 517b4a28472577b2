namespace Lorvavan.Common.Mobile.Models.Api
{
    /// <summary>
    /// Adds the time entry to the shared punch status and success flag.
    /// </summary>
    public class MyTimeEntryPunchActionResponse : PunchActionResponse
    {
        public MyTimeEntry MyTimeEntry { get; set; }
    }
}
