/*
 * Turns the punch result that the API reports for a schedule punch into the text shown to the
 * user. One switch returns the StringResources property whose name ends in the same word as the
 * enum value, so the text comes from the localization resources rather than from this class. NA is
 * the one listed value that returns a fixed string instead of a resource. Any other value throws
 * NotSupportedException, so callers get either a message or an exception and never null.
 */
using System;
using Lorvavan.Mobile.Localization;
using ApiSchedulePunchResponse = Lorvavan.Common.Mobile.Models.Api.SchedulePunchResponse;

namespace Lorvavan.Mobile.Models.Mappers
{
	/// <summary>
	/// The class has no fields or other state, so each call to Map depends only on its argument,
	/// and calls can come in any order from any number of callers.
	/// </summary>
	public class LocalizedSchedulePunchResponseMapper : ILocalizedSchedulePunchResponseMapper
	{
		/// <summary>
		/// Turns each API punch result into a localized message. Adding a value to the API enum
		/// without a case here makes this throw.
		/// </summary>
		public string Map(ApiSchedulePunchResponse schedulePunchResponse)
		{
			// The switch is on the enum value itself, so cases must name its members exactly. For
			// example, ApiSchedulePunchResponse.Late matches the second case and returns
			// SchedulePunchResponse_Message_Late. A cast integer that equals a listed member's
			// value matches that member's case in the same way.
			switch (schedulePunchResponse)
			{
				// Each case follows the pattern SchedulePunchResponse_Message_ plus the member
				// name. A new case needs a StringResources property with that name, or the project
				// will not compile.
				case ApiSchedulePunchResponse.OnTime:
					return StringResources.SchedulePunchResponse_Message_OnTime;

				case ApiSchedulePunchResponse.Late:
					return StringResources.SchedulePunchResponse_Message_Late;

				case ApiSchedulePunchResponse.TooLate:
					return StringResources.SchedulePunchResponse_Message_TooLate;

				case ApiSchedulePunchResponse.Early:
					return StringResources.SchedulePunchResponse_Message_Early;

				case ApiSchedulePunchResponse.TooEarly:
					return StringResources.SchedulePunchResponse_Message_TooEarly;

				// The meal, break and relief results each get their own message. Similar members
				// such as NoRelief, NoReliefFound, AlreadyInRelief and ReliefRequired stay
				// separate cases, so the user sees different text for each.
				case ApiSchedulePunchResponse.NoMeal:
					return StringResources.SchedulePunchResponse_Message_NoMeal;

				case ApiSchedulePunchResponse.NotMealedIn:
					return StringResources.SchedulePunchResponse_Message_NotMealedIn;

				case ApiSchedulePunchResponse.NoBreak:
					return StringResources.SchedulePunchResponse_Message_NoBreak;

				case ApiSchedulePunchResponse.NoRelief:
					return StringResources.SchedulePunchResponse_Message_NoRelief;

				case ApiSchedulePunchResponse.NoReliefFound:
					return StringResources.SchedulePunchResponse_Message_NoReliefFound;

				case ApiSchedulePunchResponse.MobileSelfServicePunchActionNotAllowed:
					return StringResources.SchedulePunchResponse_Message_MobileSelfServicePunchActionNotAllowed;

				case ApiSchedulePunchResponse.PunchAlreadyExists:
					return StringResources.SchedulePunchResponse_Message_PunchAlreadyExists;

				case ApiSchedulePunchResponse.NoWorksite:
					return StringResources.SchedulePunchResponse_Message_NoWorksite;

				case ApiSchedulePunchResponse.NoPosition:
					return StringResources.SchedulePunchResponse_Message_NoPosition;

				case ApiSchedulePunchResponse.InvalidPunch:
					return StringResources.SchedulePunchResponse_Message_InvalidPunch;

				case ApiSchedulePunchResponse.NoScheduleFound:
					return StringResources.SchedulePunchResponse_Message_NoScheduleFound;

				case ApiSchedulePunchResponse.LogNotFound:
					return StringResources.SchedulePunchResponse_Message_LogNotFound;

				case ApiSchedulePunchResponse.DefaultDate:
					return StringResources.SchedulePunchResponse_Message_DefaultDate;

				// The invalid-input results each map to a separate message rather than sharing the
				// text of ValidationFailure or GeneralFailure.
				case ApiSchedulePunchResponse.InvalidPin:
					return StringResources.SchedulePunchResponse_Message_InvalidPin;

				case ApiSchedulePunchResponse.InvalidBusinessUnit:
					return StringResources.SchedulePunchResponse_Message_InvalidBusinessUnit;

				case ApiSchedulePunchResponse.InvalidPosition:
					return StringResources.SchedulePunchResponse_Message_InvalidPosition;

				case ApiSchedulePunchResponse.ValidationFailure:
					return StringResources.SchedulePunchResponse_Message_ValidationFailure;

				case ApiSchedulePunchResponse.EmployeeNotFound:
					return StringResources.SchedulePunchResponse_Message_EmployeeNotFound;

				case ApiSchedulePunchResponse.InvalidFormat:
					return StringResources.SchedulePunchResponse_Message_InvalidFormat;

				case ApiSchedulePunchResponse.InvalidCheckType:
					return StringResources.SchedulePunchResponse_Message_InvalidCheckType;

				case ApiSchedulePunchResponse.NoWorkCode:
					return StringResources.SchedulePunchResponse_Message_NoWorkCode;

				case ApiSchedulePunchResponse.ClockedOut:
					return StringResources.SchedulePunchResponse_Message_ClockedOut;

				case ApiSchedulePunchResponse.WrongSchedulingOption:
					return StringResources.SchedulePunchResponse_Message_WrongSchedulingOption;

				case ApiSchedulePunchResponse.GeneralFailure:
					return StringResources.SchedulePunchResponse_Message_GeneralFailure;

				case ApiSchedulePunchResponse.InvalidWorkCode:
					return StringResources.SchedulePunchResponse_Message_InvalidWorkCode;

				case ApiSchedulePunchResponse.AlreadyInRelief:
					return StringResources.SchedulePunchResponse_Message_AlreadyInRelief;

				case ApiSchedulePunchResponse.ReliefRequired:
					return StringResources.SchedulePunchResponse_Message_ReliefRequired;

				// The four location and geofencing results map one to one to their own messages.
				// This switch does not check device position and only converts the code the API
				// returned.
				case ApiSchedulePunchResponse.WorksiteLocationNotProvided:
					return StringResources.SchedulePunchResponse_Message_WorksiteLocationNotProvided;

				case ApiSchedulePunchResponse.DeviceLocationNotProvided:
					return StringResources.SchedulePunchResponse_Message_DeviceLocationNotProvided;

				case ApiSchedulePunchResponse.GeofencingNotConfigured:
					return StringResources.SchedulePunchResponse_Message_GeofencingNotConfigured;

				case ApiSchedulePunchResponse.OutsideGeofencingRadius:
					return StringResources.SchedulePunchResponse_Message_OutsideGeofencingRadius;

				// NA has no localized message and returns the literal "NA". Callers must not
				// show it as an error text.
				case ApiSchedulePunchResponse.NA:
					// This literal does not come from StringResources, so it reads the same
					// whatever localization the resources provide.
					return "NA";
				default:
					// Any value not listed, including undefined numeric casts, throws rather than
					// returning an empty message.
					throw new NotSupportedException($"Unhandled case: {schedulePunchResponse}");
			}
		}
	}
}
