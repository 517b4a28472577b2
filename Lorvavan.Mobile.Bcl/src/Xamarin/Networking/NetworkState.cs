/*
 * Network levels; Unknown comes first, so it is zero and the default.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Networking
{
    public enum NetworkState
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }
}
