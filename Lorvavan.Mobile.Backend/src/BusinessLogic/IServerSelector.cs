/*
 * Contract exposing server URLs and default portal hosts for each build kind, an extra emulator
 * server URL without a host, and two methods that yield the server URL and domain name in use.
 */
using System;

namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface IServerSelector
    {
        String ProductionServerUrl { get; }
        String ProductionDefaultPortalHost { get; }

        String HotfixServerUrl { get; }
        String HotfixDefaultPortalHost { get; }

        String BetaServerUrl { get; }
        String BetaDefaultPortalHost { get; }

        String AlphaServerUrl { get; }
        String AlphaDefaultPortalHost { get; }

        String AndroidEmulatorServerUrl { get; }

        String DebugServerUrl { get; }
        String DebugDefaultPortalHost { get; }

        String UiTestServerUrl { get; }
        String UiTestDefaultPortalHost { get; }

        String GetServerUrl();

        String GetDomainName();
    }
}
