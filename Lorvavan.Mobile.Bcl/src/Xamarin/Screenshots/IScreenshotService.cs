/*
 * Contract checking screenshot ability and returning a capture as raw bytes.
 */
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Screenshots
{
    public interface IScreenshotService
    {
        bool CheckCanTakeScreenshot();
        Task<byte[]> TakeScreenshotAsync();
    }
}
