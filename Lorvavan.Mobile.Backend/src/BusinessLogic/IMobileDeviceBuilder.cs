/*
 * Contract that builds a MobileDevice from a user Guid and a client Guid.
 */
using System;

using Lorvavan.Mobile.Models.Api;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface IMobileDeviceBuilder
    {
        MobileDevice BuildMobileDevice(Guid userGuid, Guid clientGuid);
    }
}
