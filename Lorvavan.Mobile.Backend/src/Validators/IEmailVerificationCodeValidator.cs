/*
 * Contract returning whether a verification code string is valid.
 */
using System;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IEmailVerificationCodeValidator
    {
        Boolean CheckIsValidCode(String verificationCode);
    }
}
