/*
 * Contract checking that a username and password pair is present.
 */
using System;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface ICredentialsValidator
    {
        Boolean CheckHasCredentials(String username,
                                    String password);
    }
}
