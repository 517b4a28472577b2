/*
 * Checks that a verification code is exactly six characters, each a word character or ASCII
 * punctuation.
 */
using System;
using System.Text.RegularExpressions;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class EmailVerificationCodeValidator : IEmailVerificationCodeValidator
    {
        private const Int32 VERIFICATION_CODE_LENGTH = 6;

        public Boolean CheckIsValidCode(String verificationCode)
        {
            if (String.IsNullOrEmpty(verificationCode))
                return false;

            if (verificationCode.Length != VERIFICATION_CODE_LENGTH)
                return false;

            const string VERIFICATION_CODE_REGEX_BASE = @"^[\w!-\/:-@\[-`{{-~]{{{0}}}$";
            // String.Format turns the doubled braces into single ones and {{{0}}} into {6}. The
            // result is \w plus four punctuation ranges, repeated exactly six times.
            String verificationCodeRegex = String.Format(VERIFICATION_CODE_REGEX_BASE, VERIFICATION_CODE_LENGTH);
            return Regex.IsMatch(verificationCode, verificationCodeRegex);
        }
    }
}
