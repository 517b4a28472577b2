/*
 * Contract answering with a bool whether the app runs on a simulator.
 */
namespace Lorvavan.Mobile.Bcl.Xamarin.PlatformServices
{
    public interface ISimulatorDetector
    {
        bool IsRunningOnSimulator();
    }
}
