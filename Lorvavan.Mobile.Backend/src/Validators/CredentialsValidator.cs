/*
 * Checks that both a username and a password were given.
 */
using System;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class CredentialsValidator : ICredentialsValidator
    {
        private Boolean CheckUsername(String username) => !String.IsNullOrEmpty(username);

        private Boolean CheckPassword(String password) => !String.IsNullOrEmpty(password);

        public Boolean CheckHasCredentials(String username, String password)
        {
            // Null or empty fails; whitespace-only strings count as present because only
            // IsNullOrEmpty is used.
            Boolean hasUsername = CheckUsername(username);
            Boolean hasPassword = CheckPassword(password);

            return hasUsername && hasPassword;
        }
    }
}
