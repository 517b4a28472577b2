/*
 * Contract mapping a file name to a local path string.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
