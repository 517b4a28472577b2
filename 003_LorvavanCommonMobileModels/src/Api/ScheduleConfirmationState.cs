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
        BreakStarted
    }
}
