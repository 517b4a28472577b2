/*
 * Async contract for secure preferences whose values are strings, with optional model scoping
 * before the key.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Preferences
{
    public interface ISecurePreferencesReader
    {
        Task<bool> ContainsKeyAsync(string key);
        Task<bool> ContainsKeyAsync(string model, string key);

        Task<string> GetKeyAsync(string key);
        Task<string> GetKeyAsync(string model, string key);
    }
}
