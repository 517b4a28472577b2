/*
 * Holds the settings for unlocking the debug menu: whether a passcode prompt appears, the expected
 * passcode, the tap count and the tap-reset window.
 */
using System;
using Lorvavan.Mobile.Ess.ViewModels;

namespace Lorvavan.Mobile.Ess.Constants
{
    public static class DebugMenuAuthentication
    {
        public const bool IS_PASSCODE_REQUIRED = true;
        public const string DEBUG_MENU_PASSCODE = "0260";
        public const int NUM_TAPS_REQUIRED = 10;
        public static readonly TimeSpan TAP_COUNTER_REFRESH_TIME_LIMIT = new TimeSpan(0, 0, 0, 3);
    }
}
