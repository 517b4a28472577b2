/*
 * Declares a typed store for models implementing ILorvavanPreferenceModel. Get and Set are
 * asynchronous, while Remove is synchronous and returns a bool.
 */
using System.Threading.Tasks;

using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface IAsyncLorvavanPreferencesService<T>
        where T : ILorvavanPreferenceModel
    {
        Task<T> GetAsync();

        Task SetAsync(T value);

        bool Remove();
    }
}
