/*
 * Carries a login name with its old password, new password and a confirmation copy of the new one.
 */
namespace Lorvavan.Common.Mobile.Models.ApiParameters
{
    public class ResetPasswordParameters
    {
        public string LoginName { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmNewPassword { get; set; }
    }
}
