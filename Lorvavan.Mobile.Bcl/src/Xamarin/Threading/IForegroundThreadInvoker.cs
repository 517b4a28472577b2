/*
 * Contract running an Action through one Invoke call with no return value.
 */
using System;

namespace Lorvavan.Mobile.Bcl.Xamarin.Threading
{
    public interface IForegroundThreadInvoker
    {
        void Invoke(Action action);
    }
}
