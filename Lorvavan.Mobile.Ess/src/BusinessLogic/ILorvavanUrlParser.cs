/*
 * Contract for turning a URL, given as a Uri or a string, into a NavigationRequest.
 */
using System;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface ILorvavanUrlParser
    {
        NavigationRequest ParseUrl(Uri uri);
        NavigationRequest ParseUrl(string url);
    }
}
