/*
 * Contract with three overloads of a password check, taking an old password plus two new ones, two
 * passwords, or a single password.
 */
using System;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IPasswordValidator
    {
        Boolean CheckIsPasswordValid(String oldPassword,
                                     String newPassword1,
                                     String newPassword2);


        Boolean CheckIsPasswordValid(String password1,
                                     String password2);

        Boolean CheckIsPasswordValid(String password);
    }
}
