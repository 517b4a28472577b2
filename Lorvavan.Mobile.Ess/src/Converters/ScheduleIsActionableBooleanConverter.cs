/*
 * Decides whether a schedule entry can be acted on now. Null, non-schedule values and rejected
 * confirmations give false. Otherwise the result is true only while the local clock is within the
 * punch-in allowance start and the punch-out allowance end, both inclusive.
 */
using System;
using System.Globalization;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class ScheduleIsActionableBooleanConverter : Xamarin.Forms.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is ObservableMySchedule))
				return false;

			var oms = value as ObservableMySchedule;

			if (oms.ConfirmationState == ScheduleConfirmationState.Rejected)
				return false;

			// This is local wall-clock time, read only when the binding evaluates, so the result
			// doesn't refresh by itself as time passes.
			var now = DateTime.Now;

			// If either bound is missing, the result is false. Example: with a start of 08:45 and
			// an end of 17:15, 17:15 gives true and 17:16 gives false.
			if (oms.PunchInAllowTimeFront != null && now >= oms.PunchInAllowTimeFront && oms.PunchOutAllowTimeEnd != null && now <= oms.PunchOutAllowTimeEnd)
				return true;

			return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("You can't convert a boolean to an ObservableMySchedule");
		}
	}
}
