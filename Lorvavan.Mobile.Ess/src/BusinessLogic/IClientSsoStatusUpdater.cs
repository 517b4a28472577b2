/*
 * Contract for updating the client's SSO status asynchronously.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface IClientSsoStatusUpdater
    {
        Task UpdateSsoStatusAsync();
    }
}
