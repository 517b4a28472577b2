/*
 * Declares a synchronous typed store for ILorvavanPreferenceModel types. Unlike the asynchronous
 * variant, its Remove returns nothing.
 */
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface ILorvavanPreferencesService<T>
        where T : ILorvavanPreferenceModel
    {
        T Get();

        void Set(T value);

        void Remove();
    }
}
