/*
 * Turns a ShiftOffer into a bool that says whether an admin may respond to it, using
 * CanAdminRespond on an IShiftOfferActionableValidator from IocAdapter. Null and values of other
 * types give false, and converting back throws.
 */
using System;
using System.Globalization;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Ioc;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class AdminShiftOfferActionableBooleanConverter : Xamarin.Forms.IValueConverter
	{
		private IShiftOfferActionableValidator GetShiftOfferActionableValidator()
		{
			return IocAdapter.Get<IShiftOfferActionableValidator>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is ShiftOffer))
				return false;

			// The validator is fetched through IocAdapter on every conversion and is never cached
			// in a field.
			var shiftOfferActionableValidator = GetShiftOfferActionableValidator();
			var so = value as ShiftOffer;
			return shiftOfferActionableValidator.CanAdminRespond(so);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("Can't convert a bool to a ShiftOffer");
		}
	}
}
