/*
 * Carries the new password, the chosen security question and answer, and the Guid of the
 * self-service registration being completed.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.ApiParameters
{
    public class FinalizeUserRegistrationParameters
    {
        public string Password { get; set; }
        public string SecurityAnswer { get; set; }
        public string SecurityQuestion { get; set; }
        public Guid SelfServiceRegistrationGuid { get; set; }
    }
}
