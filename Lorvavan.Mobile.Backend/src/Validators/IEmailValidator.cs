/*
 * Contract returning whether an email address string is valid.
 */
using System;
namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IEmailValidator
    {
        Boolean HasValidEmail(String emailAddress);
    }
}
