/*
 * Secure-store writes take strings asynchronously, while clearing is synchronous and ClearKey
 * reports a bool result.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public interface ISecurePreferencesWriter
    {
        void ClearAllKeys();
        bool ClearKey(string key);
        bool ClearKey(string model, string key);

        Task SetKeyAsync(string key, string value);
        Task SetKeyAsync(string model, string key, string value);
    }
}
