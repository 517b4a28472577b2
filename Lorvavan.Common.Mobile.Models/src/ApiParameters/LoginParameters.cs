/*
 * Three login request shapes built by inheritance: ActivationLoginParameters holds username and
 * password, CredentialsLoginParameters adds client and division Guids, and TokenLoginParameters
 * adds a token Guid, so it carries all five.
 */
using System;

namespace Lorvavan.Common.Mobile.Models.ApiParameters
{
    public class ActivationLoginParameters
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class CredentialsLoginParameters : ActivationLoginParameters
    {
        public Guid ClientGuid { get; set; }
        public Guid DivisionGuid { get; set; }
    }

    public class TokenLoginParameters : CredentialsLoginParameters
    {
        public Guid TokenGuid { get; set; }
    }
}
