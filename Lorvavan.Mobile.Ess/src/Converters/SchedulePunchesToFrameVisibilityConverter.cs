/*
 * Shows the punches frame when the bound ObservableMySchedule has a punch-in or a punch-out time
 * recorded.
 */
using System;
using System.Globalization;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class SchedulePunchesToFrameVisibilityConverter : Xamarin.Forms.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var oms = value as ObservableMySchedule;

			// Null or a non-schedule value makes the frame visible. The other schedule converters
			// return false in this case.
			if (oms == null)
				return true;

			return oms.PunchInTime != null || oms.PunchOutTime != null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("You can't go from a boolean to a schedule");
		}
	}
}
