using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
	/// <summary>
	///     Weak event manager allows to use standard C# events just like normal events, but under the hood it stores the handlers as weak references,
	///     making it memory leaks resistant. Statement "adding event handlers are a source of memory leaks" is not true for WeakEventManager.
	/// </summary>
	/// <remarks>
	///     <see cref="WeakEventManager" /> not need to be manually cleaned up, it automatically discovers dead leaks by itself (using
	///     <see cref="WeakReference"/>).
	/// </remarks>
	public class WeakEventManager
    {
        /// <summary>
        /// Handlers are grouped by event name. Add, remove and raise must all use the same name
        /// string, or a subscription will not be found.
        /// </summary>
        private readonly Dictionary<string, List<Subscription>> eventHandlers;

        public WeakEventManager()
        {
            eventHandlers = new Dictionary<string, List<Subscription>>();
        }

        /// <summary>
        ///     Adds weak event handler.
        /// </summary>
        public void AddEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
	        // CallerMemberName fills eventName with the calling member, so when this is called
	        // from an event's add accessor it gets the event's name. Whitespace-only names are
	        // rejected as well.
	        if(string.IsNullOrWhiteSpace(eventName))
		        throw new ArgumentNullException(nameof(eventName));

	        if(handler == null)
		        throw new ArgumentNullException(nameof(handler));

	        // Target is null for static methods. Only the target and method are passed on, so this
	        // delegate instance is not held here.
	        var target = handler.Target;
	        var methodInfo = handler.GetMethodInfo();

	        EventManagerService.AddEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
        }

        /// <summary>
        ///     Removes event handler.
        /// </summary>
        public void RemoveEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
	        if(string.IsNullOrWhiteSpace(eventName))
		        throw new ArgumentNullException(nameof(eventName));

	        if(handler == null)
		        throw new ArgumentNullException(nameof(handler));

	        // Removal passes the same target and method pair that was used when adding.
	        var target = handler.Target;
	        MemberInfo methodInfo = handler.GetMethodInfo();

	        EventManagerService.RemoveEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
        }

        /// <summary>
        ///     Raises the specified event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArgs">Event arguments.</param>
        /// <param name="eventName">Event name.</param>
        public void RaiseEvent(object sender, object eventArgs, string eventName)
        {
	        // eventName has no CallerMemberName here, so callers must pass the same name used when
	        // subscribing, for example via nameof on the event.
	        EventManagerService.HandleEvent(in eventName, in sender, in eventArgs, in eventHandlers);
        }

        /// <summary>
        ///     Raises the specified event without sender and event arguments.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        public void RaiseEvent(string eventName)
        {
	        EventManagerService.HandleEvent(in eventName, in eventHandlers);
        }
    }

	/// <summary>
	///     Weak event manager.
	/// </summary>
	/// <typeparam name="TEventArgs">Event arguments object type.</typeparam>
	public class WeakEventManager<TEventArgs>
	{
		/// <summary>
		/// This uses the same keyed store as the non-generic manager. EventHandler and Action
		/// subscriptions for one event name share one list.
		/// </summary>
		private readonly Dictionary<string, List<Subscription>> eventHandlers;

		public WeakEventManager()
		{
			eventHandlers = new Dictionary<string, List<Subscription>>();
		}

		/// <summary>
		///     Adds weak event handler. You don't need to send the sender, as its type-irrelevant.
		/// </summary>
		public void AddEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
		{
			if (string.IsNullOrWhiteSpace(eventName))
				throw new ArgumentNullException(nameof(eventName));

			if (handler == null)
				throw new ArgumentNullException(nameof(handler));

			var target = handler.Target;
			var methodInfo = handler.GetMethodInfo();

			EventManagerService.AddEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
		}

		/// <summary>
		///     Adds weak event handler.
		/// </summary>
		public void AddEventHandler(Action<TEventArgs> action, [CallerMemberName] string eventName = "")
		{
			// Action subscriptions take only the arguments. They are stored by target and method
			// like EventHandler ones.
			if (string.IsNullOrWhiteSpace(eventName))
				throw new ArgumentNullException(nameof(eventName));

			if (action == null)
				throw new ArgumentNullException(nameof(action));

			var target = action.Target;
			var methodInfo = action.GetMethodInfo();

			EventManagerService.AddEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
		}

		/// <summary>
		///     Removes event handler.
		/// </summary>
		public void RemoveEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "")
		{
			if (string.IsNullOrWhiteSpace(eventName))
				throw new ArgumentNullException(nameof(eventName));

			if (handler == null)
				throw new ArgumentNullException(nameof(handler));

			var target = handler.Target;
			MemberInfo methodInfo = handler.GetMethodInfo();

			EventManagerService.RemoveEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
		}

		/// <summary>
		///     Removes event handler.
		/// </summary>
		public void RemoveEventHandler(Action<TEventArgs> action, [CallerMemberName] string eventName = "")
		{
			if (string.IsNullOrWhiteSpace(eventName))
				throw new ArgumentNullException(nameof(eventName));

			if (action == null)
				throw new ArgumentNullException(nameof(action));

			var target = action.Target;
			MemberInfo methodInfo = action.GetMethodInfo();

			EventManagerService.RemoveEventHandler(in eventName, in target, in methodInfo, in eventHandlers);
		}

		/// <summary>
		///     Raises the specified event. Uses standard '<see cref="EventHandler" />' eventName, so you must specify the sender ('this') and
		///     event arguments ('EventArgs.Empty' or a <see cref="EventArgs" /> derived type).
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="eventArgs">Event arguments.</param>
		/// <param name="eventName">Event name.</param>
		public void RaiseEvent(object sender, TEventArgs eventArgs, string eventName)
		{
			// The arguments are boxed to object because the shared service takes untyped
			// arguments, so a value-type TEventArgs is boxed on every raise.
			object args = eventArgs;
			EventManagerService.HandleEvent(in eventName, in sender, in args, in eventHandlers);
		}

		/// <summary>
		///     Raises the specified event. You must specify the 'event args' (can be null or <see cref="EventArgs.Empty" />) manually.
		/// </summary>
		/// <param name="eventArgs">Event arguments.</param>
		/// <param name="eventName">Event name.</param>
		public void RaiseEvent(TEventArgs eventArgs, string eventName)
		{
			object args = eventArgs;
			// No sender is handed to the service on this path.
			EventManagerService.HandleEvent(in eventName, in args, in eventHandlers);
		}
	}
}
