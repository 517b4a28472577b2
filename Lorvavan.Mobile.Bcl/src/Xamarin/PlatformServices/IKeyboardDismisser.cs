/*
 * Contract with one parameterless, synchronous keyboard-dismissal call.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface IKeyboardDismisser
    {
        void DismissKeyboard();
    }
}
