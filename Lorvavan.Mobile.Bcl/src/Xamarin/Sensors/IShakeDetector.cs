/*
 * Contract setting one Func<Task> shake callback, which a parameterless call removes.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Sensors
{
    public interface IShakeDetector
    {
        bool CanDetectShake();
        void SetShakeDetectionCallback(Func<Task> shakeDetectionCallback);
        void RemoveShakeDetectionCallback();
    }
}
