using System;
using System.Reflection;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
    /// <summary>
    /// One handler of a weak event: the handler's target, held weakly (null for a static method), and its method.
    /// </summary>
    public struct Subscription
    {
        public Subscription(WeakReference subscriber, MethodInfo handler)
        {
            Subscriber = subscriber;
            Handler = handler ?? throw new ArgumentNullException(nameof(handler));
        }

        public WeakReference Subscriber { get; }
        public MethodInfo Handler { get; }
    }
}
