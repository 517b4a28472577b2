/*
 * Contract with Boolean checks for a single PIN and for a pair of PINs.
 */
using System;
namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IPinValidator
    {
        Boolean ValidatePin(String pin);

        Boolean ValidatePinPair(String firstPin,
                                String secondPin);
    }
}
