/*
 * Contract returning a NetworkState and a separate boolean internet-access check.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.Networking
{
    public interface IInternetConnectionTester
    {
        NetworkState GetNetworkState();
        bool CheckHasInternetAccess();
    }
}
