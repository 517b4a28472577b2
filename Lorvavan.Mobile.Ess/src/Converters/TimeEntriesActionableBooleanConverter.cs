/*
 * Binds a MyTimeEntry to whether it can be punched out, using CanPunchOut on an
 * ITimeEntryPunchValidator from IocAdapter. Null and values of other types give false, and
 * converting back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Backend.Validators;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class TimeEntriesActionableBooleanConverter : IValueConverter
	{
		private ITimeEntryPunchValidator GetTimeEntryPunchValidator()
		{
			return IocAdapter.Get<ITimeEntryPunchValidator>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null || !(value is MyTimeEntry))
				return false;

			var te = value as MyTimeEntry;
			// The validator is fetched only after the type check, so non-entries never reach
			// IocAdapter.
			var teActionableValidator = GetTimeEntryPunchValidator();
			return teActionableValidator.CanPunchOut(te);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("You can't convert a boolean to a MyTimeEntry");
		}
	}
}
