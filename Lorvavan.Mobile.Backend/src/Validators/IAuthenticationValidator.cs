/*
 * Contract for an asynchronous check that returns whether the user is authenticated.
 */
using System.Threading.Tasks;


namespace Lorvavan.Mobile.Backend.Validators
{
    public interface IAuthenticationValidator
    {
        Task<bool> CheckIsAuthenticatedAsync();
    }
}
