/*
 * Declares asynchronous reads of the stored PIN and token, both returned as strings.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.DataAccessLayer.Preferences
{
    public interface ILorvavanTokenPreferencesReaderService
    {
        Task<string> GetPinAsync();

        Task<string> GetTokenAsync();
    }
}
