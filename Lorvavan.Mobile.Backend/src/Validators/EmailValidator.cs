/*
 * Loosely checks that a string has the shape of an email.
 */
using System;
using System.Text.RegularExpressions;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class EmailValidator : IEmailValidator
    {
        public Boolean HasValidEmail(String emailAddress)
        {
            if (String.IsNullOrEmpty(emailAddress))
                return false;

            const String emailRegex = @"^.+@.+\..+$";
            return Regex.IsMatch(emailAddress, emailRegex);
        }
    }
}
