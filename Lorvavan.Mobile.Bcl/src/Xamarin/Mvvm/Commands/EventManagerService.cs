/*
 * Keeps subscriptions per event name in a dictionary the caller owns, each pairing the handler's
 * method with a weak reference to its target, and raises them by reflection. Raising first copies
 * the live handlers into a separate list while pruning those whose target was collected, then
 * invokes the copy. Handlers may therefore subscribe or unsubscribe during the event without
 * upsetting the loop. None of the methods take a lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
    /// <summary>
    /// The weak-reference engine behind WeakEventManager: handlers whose target was collected are dropped when
    /// the event is raised.
    /// </summary>
    static class EventManagerService
    {
        internal static void AddEventHandler(in string eventName, in object handlerTarget, in MethodInfo methodInfo, in Dictionary<string, List<Subscription>> eventHandlers)
        {
            if (!eventHandlers.TryGetValue(eventName, out var targets))
            {
                targets = new List<Subscription>();
                eventHandlers.Add(eventName, targets);
            }

            // Duplicates are kept: adding the same handler twice makes it run twice, and each
            // removal takes out one copy.
            targets.Add(new Subscription(handlerTarget == null ? null : new WeakReference(handlerTarget), methodInfo));
        }

        internal static void RemoveEventHandler(in string eventName, in object handlerTarget, in MemberInfo methodInfo, in Dictionary<string, List<Subscription>> eventHandlers)
        {
            if (!eventHandlers.TryGetValue(eventName, out var subscriptions))
                return;

            // Scanning from the end removes the most recently added matching subscription first.
            for (var i = subscriptions.Count - 1; i >= 0; i--)
            {
                var subscription = subscriptions[i];
                // A static handler has a null Subscriber, so the null-conditional yields null and
                // matches a null handlerTarget.
                if (subscription.Subscriber?.Target == handlerTarget && subscription.Handler.Equals(methodInfo))
                {
                    subscriptions.RemoveAt(i);
                    return;
                }
            }
        }

        internal static void HandleEvent(in string eventName, in object sender, in object eventArgs, in Dictionary<string, List<Subscription>> eventHandlers)
        {
            Raise(eventName, sender, eventArgs, eventHandlers);
        }

        internal static void HandleEvent(in string eventName, in object actionEventArgs, in Dictionary<string, List<Subscription>> eventHandlers)
        {
            Raise(eventName, null, actionEventArgs, eventHandlers);
        }

        internal static void HandleEvent(in string eventName, in Dictionary<string, List<Subscription>> eventHandlers)
        {
            Raise(eventName, null, null, eventHandlers);
        }

        /// <summary>
        /// Handlers run in the order they were added; a handler takes (sender, args), (args) or nothing.
        /// </summary>
        private static void Raise(string eventName, object sender, object eventArgs, Dictionary<string, List<Subscription>> eventHandlers)
        {
            if (!eventHandlers.TryGetValue(eventName, out var subscriptions))
                return;

            var toRaise = new List<(object Target, MethodInfo Handler)>();
            for (var i = 0; i < subscriptions.Count; i++)
            {
                var subscription = subscriptions[i];
                if (subscription.Subscriber == null)
                {
                    toRaise.Add((null, subscription.Handler));
                    continue;
                }

                // Reading Target once into a local, then into toRaise, keeps the object alive
                // until its handler has been invoked.
                var target = subscription.Subscriber.Target;
                // Decrementing i after RemoveAt keeps the next subscription, which shifts into
                // slot i, from being skipped.
                if (target == null)
                    subscriptions.RemoveAt(i--);
                else
                    toRaise.Add((target, subscription.Handler));
            }

            foreach (var (target, handler) in toRaise)
            {
                var parameterCount = handler.GetParameters().Length;
                // A handler with two parameters gets (sender, args), and one with one parameter
                // gets args. Any other count gets an empty array, which Invoke rejects for a
                // method that takes parameters.
                var arguments = parameterCount == 2 ? new[] { sender, eventArgs }
                    : parameterCount == 1 ? new[] { eventArgs }
                    : new object[0];

                try
                {
                    handler.Invoke(target, arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    // Rethrows the handler's own exception with its original stack trace instead
                    // of the reflection wrapper; handlers after a throwing one do not run.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
