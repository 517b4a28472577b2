/*
 * Declares asynchronous writes of the PIN and token, each taking a string.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface ILorvavanTokenPreferencesWriterService
    {
        Task SetPinAsync(string pin);

        Task SetTokenAsync(string token);
    }
}
