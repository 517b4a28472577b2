/*
 * Contract with one parameterless Kill call and no return value.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IProcessKiller
    {
        void Kill();
    }
}
