/*
 * Enumerates the results a schedule punch can report: timing results such as OnTime, Late and
 * TooEarly, then meal, break and relief checks, validation failures and geofencing checks. No
 * values are given, so members take 0 through 36 in declaration order, e.g.
 * OutsideGeofencingRadius is 36; inserting or reordering one renumbers every later member.
 */
namespace Lorvavan.Common.Mobile.Models.Api
{
    public enum SchedulePunchResponse
    {
        /// <summary>
        /// Declared first, so it is 0 and is what an unset field of this type holds.
        /// </summary>
        NA,
        OnTime,
        Late,
        TooLate,
        Early,
        TooEarly,
        NoMeal,
        NotMealedIn,
        NoBreak,
        NoRelief,
        NoReliefFound,
        MobileSelfServicePunchActionNotAllowed,
        PunchAlreadyExists,
        NoWorksite,
        NoPosition,
        InvalidPunch,
        NoScheduleFound,
        LogNotFound,
        DefaultDate,
        InvalidPin,
        InvalidBusinessUnit,
        InvalidPosition,
        ValidationFailure,
        EmployeeNotFound,
        InvalidFormat,
        InvalidCheckType,
        NoWorkCode,
        ClockedOut,
        WrongSchedulingOption,
        GeneralFailure,
        InvalidWorkCode,
        AlreadyInRelief,
        ReliefRequired,
        WorksiteLocationNotProvided,
        DeviceLocationNotProvided,
        GeofencingNotConfigured,
        OutsideGeofencingRadius
    }
}
