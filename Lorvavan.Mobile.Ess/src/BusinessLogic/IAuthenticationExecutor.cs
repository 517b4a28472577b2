/*
 * Declares the login paths that each return an AuthenticationStatus: activation with a username
 * and password, credentials login in three overloads (one also taking client and division guids),
 * and token login with a LorvavanToken, a token string or a token Guid.
 */
using System;
using System.Threading.Tasks;
using Lorvavan.Common.Mobile.Models.ApiResponses;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IAuthenticationExecutor
    {
        Task<AuthenticationStatus> ExecuteActivationLoginAsync(string username, string password);
        Task<AuthenticationStatus> ExecuteCredentialsLoginAsync();
        Task<AuthenticationStatus> ExecuteCredentialsLoginAsync(string username, string password);
        Task<AuthenticationStatus> ExecuteCredentialsLoginAsync(string username, string password, Guid clientGuid, Guid divisionGuid);
        Task<AuthenticationStatus> ExecuteTokenLoginAsync(LorvavanToken lorvavanToken);
        Task<AuthenticationStatus> ExecuteTokenLoginAsync(string lorvavanTokenString);
        Task<AuthenticationStatus> ExecuteTokenLoginAsync(Guid lorvavanTokenGuid);
    }
}
