/*
 * Exposes a single call that takes a new hostname as a string.
 */
namespace Lorvavan.Mobile.DataAccessLayer.Api
{
    public interface IHostnameUpdater
    {
        void UpdateHostname(string hostname);
    }
}
