/*
 * Checks a PIN's format and that two PIN entries are the same.
 */
using System;
using System.Text.RegularExpressions;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class PinValidator : IPinValidator
    {
        public Boolean ValidatePin(String pin)
        {
            // In .NET, \d also matches non-ASCII Unicode digits.
            const String PIN_REGEX = @"^\d{4}$"; // Exactly 4 numeric digits
            Boolean isValid = Regex.IsMatch(pin, PIN_REGEX);

            return isValid;
        }

        public Boolean ValidatePinPair(String firstPin, String secondPin)
        {
            // This only tests equality; the format is checked separately by ValidatePin.
            Boolean matches = firstPin == secondPin;
            return matches;
        }
    }
}
