namespace Lorvavan.Common.Mobile.Models.Api
{
    /// <summary>
    /// Zero value NotSignedIn is the state before any punch.
    /// </summary>
    public enum ScheduleConfirmationState
    {
        NotSignedIn,
        SignedIn,
        SignedOut,
        MealStarted,
        BreakStarted,
        /// <summary>
        /// The shift is finished and its times are confirmed; no meal may start.
        /// </summary>
        Confirmed = 5,
        /// <summary>
        /// The schedule was rejected; it is not actionable.
        /// </summary>
        Rejected = 6
    }
}
