/*
 * Recognises one fixed test account by its username, ignoring case.
 */
using System;

namespace Lorvavan.Mobile.Backend.Validators
{
    public class TestUserValidator : ITestUserValidator
    {
        public const String TEST_USERNAME = "apptester@mail.example";

        public Boolean IsTestUser(String username) => username.Equals(TEST_USERNAME, StringComparison.OrdinalIgnoreCase);
    }

}
