using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Lorvavan.Mobile.Bcl.Logging;

namespace Lorvavan.Mobile.Backend.Validators
{
    /// <summary>
    /// A password is valid only when every rule in the dictionary gives its expected outcome; the
    /// first rule that differs rejects it.
    /// </summary>
    public class PasswordValidator : IPasswordValidator
    {
        /// <summary>
        /// A dictionary containing each password regex as well as the expected outcome from the matches
        /// If true, a password must meet the regex criteria in order to be valid
        /// If false, a password must NOT meet the regex criteria in order to be valid
        /// </summary>
        private readonly Dictionary<String, Boolean> regexOutcomeDictionary = new Dictionary<String, Boolean>
        {
            { "^(\\w){1,5}$", false },  // Must not consist of only five or fewer word characters
            { "[0-9]", true },          // Must have at least one number
            { "[A-Z]", true },          // Must have at least one capital letter
            { "[a-z]", true },          // Must have at least on lowercase letter
            { @"(\w)\1{3}", false }     // Should not have the same character four or more times in a row
        };

        private readonly ILogger _logger;

        public PasswordValidator(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The new password must differ from the old one (ordinal, case-sensitive comparison). It
        /// must then match its confirmation and pass every regex rule.
        /// </summary>
        public Boolean CheckIsPasswordValid(String oldPassword, String newPassword1, String newPassword2)
        {
            _logger.LogEmptyTrace();

            // A null old password differs from any non-null new one, so this check passes.
            Boolean isNewPasswordDifferent = oldPassword != newPassword1;
            if (!isNewPasswordDifferent)
                return false;

            return CheckIsPasswordValid(newPassword1, newPassword2);
        }

        /// <summary>
        /// Both entries must be equal (ordinal, case-sensitive) before the rules run. Two nulls
        /// count as equal here and are passed on to the regex rules.
        /// </summary>
        public Boolean CheckIsPasswordValid(String password1, String password2)
        {
            _logger.LogEmptyTrace();

            Boolean doPasswordsMatch = password1 == password2;
            if (!doPasswordsMatch)
                return false;

            return CheckIsPasswordValid(password1);
        }

        /// <summary>
        /// Regex.IsMatch throws ArgumentNullException on a null password, so callers must pass a
        /// non-null string.
        /// </summary>
        public Boolean CheckIsPasswordValid(String password)
        {
            _logger.LogEmptyTrace();

            // Rules run in dictionary order and stop at the first failure. For example, "abc12"
            // matches the short-word rule and fails there; "Abcd1" passes the same rule because it
            // contains an uppercase letter and a digit.
            foreach (KeyValuePair<String, Boolean> regexOutcome in regexOutcomeDictionary)
            {
                String regex = regexOutcome.Key;
                Boolean expectedOutcome = regexOutcome.Value;
                // The regexes are not anchored except the first, so "[0-9]" is true if a digit
                // appears anywhere.
                Boolean actualOutcome = Regex.IsMatch(password, regex);

                Boolean hasFailed = actualOutcome != expectedOutcome;

                if (hasFailed)
                    return false;
            }

            return true;
        }
    }
}
