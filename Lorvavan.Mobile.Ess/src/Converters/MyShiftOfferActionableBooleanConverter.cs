/*
 * Binds a ShiftOffer to a bool that is true when CanUserRespond on an
 * IShiftOfferActionableValidator from IocAdapter allows a response. The admin converter does the
 * same with CanAdminRespond.
 */
using System;
using System.Globalization;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend.Validators;
using Lorvavan.Mobile.Bcl.Ioc;

namespace Lorvavan.Mobile.Ess.Converters
{
	public class MyShiftOfferActionableBooleanConverter : Xamarin.Forms.IValueConverter
	{
		private IShiftOfferActionableValidator GetShiftOfferActionableValidator()
		{
			return IocAdapter.Get<IShiftOfferActionableValidator>();
		}

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null and values of other types return false here, so the validator never receives a
			// null offer.
			if (!(value is ShiftOffer))
				return false;

			var shiftOfferActionableValidator = GetShiftOfferActionableValidator();
			var so = value as ShiftOffer;
			return shiftOfferActionableValidator.CanUserRespond(so);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException("Can't convert a bool to a ShiftOffer");
		}
	}
}
