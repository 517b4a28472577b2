/*
 * Contract opening a URL given either as a string or as a Uri.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IUrlOpener
    {
        void OpenUrl(string urlPath);
        void OpenUrl(Uri url);
    }
}
