/*
 * Contract for accelerometer monitoring; one start overload accepts a Xamarin.Essentials
 * SensorSpeed, and the other leaves the speed to the implementation.
 */
using Xamarin.Essentials;

namespace Lorvavan.Mobile.Bcl.Xamarin.Sensors
{
    public interface IAccelerometerService
    {
        bool CheckIsMonitoring();
        bool CheckDeviceHasAccelerometer();
        void StartMonitoring();
        void StartMonitoring(SensorSpeed sensorSpeed);
        void StopMonitoring();
    }
}
