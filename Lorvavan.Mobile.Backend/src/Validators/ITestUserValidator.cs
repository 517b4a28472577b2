/*
 * Contract returning whether a username belongs to a test user.
 */
using System;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface ITestUserValidator
    {
        Boolean IsTestUser(String username);
    }
}
