/*
 * Decides whether the app counts as activated by reading the stored Device preference: it must
 * exist and carry a non-empty DeviceGlobalId.
 */
using System;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Models.Preferences;

namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class ActivationStateBusinessLogic : IActivationStateBusinessLogic
    {
        private readonly ILorvavanPreferencesService<Device> devicePreferencesService;

        public ActivationStateBusinessLogic(ILorvavanPreferencesService<Device> dps)
        {
            devicePreferencesService = dps;
        }

        public Boolean CheckIsAppActivated()
        {
            Device device = devicePreferencesService.Get();

            Boolean hasDevice = !(device is null);
            // The hasDevice check comes first, so a null device short-circuits before
            // DeviceGlobalId is read.
            Boolean hasDeviceGlobalId = hasDevice && device.DeviceGlobalId != Guid.Empty;

            Boolean isAppActivated = hasDevice && hasDeviceGlobalId;
            return isAppActivated;
        }
    }
}
