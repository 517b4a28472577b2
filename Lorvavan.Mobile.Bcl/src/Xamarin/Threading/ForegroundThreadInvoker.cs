/*
 * Queues an action onto the UI thread with Device.BeginInvokeOnMainThread, logging around the
 * call.
 */
using System;
using Lorvavan.Mobile.Bcl.Logging;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Threading
{
    public class ForegroundThreadInvoker : IForegroundThreadInvoker
    {
        private	readonly ILogger logger;

        public ForegroundThreadInvoker(
            ILogger logger)
        {
            this.logger = logger;
        }

        public void Invoke(
            Action action)
        {
            logger.LogTrace("Before invoking action");

            // This queues and returns without waiting, so the action may run after the second
            // trace, and its exceptions are not seen by this method.
            Device.BeginInvokeOnMainThread(action);

            logger.LogTrace("After invoking action");
        }
    }
}
