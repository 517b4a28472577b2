/*
 * Shows the extended schedule actions for an ObservableMySchedule that can create a shift removal
 * request or already has one pending. Either flag alone is enough. Null and values of other types
 * give false.
 */
using System;
using System.Globalization;
using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class ScheduleExtendedActionsVisibilityConverter : Xamarin.Forms.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is ObservableMySchedule))
				return false;

			var oms = value as ObservableMySchedule;
			return oms.CanCreateShiftRemovalRequest || oms.HasPendingShiftRemovalRequest;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("Can't convert a boolean to an ObservableMySchedule");
		}
	}
}
