using System;
using System.Reflection;
using System.Windows.Input;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Bindings;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Behaviors {

    /// <summary>
    /// https://stackoverflow.com/questions/47435382/xamarin-forms-fully-mvvm-way-to-use-event-handler-to-with-eventtocommandbehavior
    /// A basic implementation to work around the fact that the editors are bindable
    /// for TextChanged and Completed events, but not for other events like SelectionChanged.   
    /// If you cannot bind you can hook it up to the event via the code behind view
    /// and simply invoke the PageViewModel code.
    /// </summary>
    public class EventToCommand : BehaviorBase<View> {

        /// <summary>
        /// Changing the name rewires the handler while attached; before attachment the name is only
        /// stored.
        /// </summary>
        public static readonly BindableProperty EventNameProperty =
            new BindablePropertyBuilder().SetPropertyName(nameof(EventName))
            .SetReturnType(typeof(string))
            .SetDeclaringType(typeof(EventToCommand))
            .SetDefaultValue(null)
            .SetPropertyChangedDelegate(OnEventNameChanged)
            .Create();

        public static readonly BindableProperty CommandProperty =
            new BindablePropertyBuilder().SetPropertyName(nameof(Command))
            .SetReturnType(typeof(ICommand))
            .SetDeclaringType(typeof(EventToCommand))
            .SetDefaultValue(null)
            .Create();

        public static readonly BindableProperty CommandParameterProperty =
            new BindablePropertyBuilder().SetPropertyName(nameof(CommandParameter))
            .SetReturnType(typeof(object))
            .SetDeclaringType(typeof(EventToCommand))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// The field name differs from the CLR property Converter, but bindings still use the
        /// Converter name.
        /// </summary>
        public static readonly BindableProperty InputConverterProperty =
            new BindablePropertyBuilder().SetPropertyName(nameof(Converter))
            .SetReturnType(typeof(IValueConverter))
            .SetDeclaringType(typeof(EventToCommand))
            .SetDefaultValue(null)
            .Create();

        /// <summary>
        /// Only the one handler that is currently registered, kept so the exact delegate can be
        /// removed later.
        /// </summary>
        private Delegate eventHandler;
        public string EventName {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IValueConverter Converter {
            get { return (IValueConverter)GetValue(InputConverterProperty); }
            set { SetValue(InputConverterProperty, value); }
        }

        //  *** Binding/Unbinding Events *** 
        private void RegisterEvent(string name) {

            // A blank name means no event is wired, and this is not treated as an error.
            if (string.IsNullOrWhiteSpace(name)) {
                return;
            }

            //  This string could then be attached to raise an error on the behaviors parent control. 
            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);

            if (eventInfo == null) {
                throw new ArgumentException($"{base.GetType().Name}: Can't register the '{EventName}' event.");
            }

            // OnEvent takes (object, object) so one method can bind to any event signature whose
            // arguments are reference types, by delegate contravariance.
            var methodInfo = typeof(EventToCommand).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));

            // The delegate is bound to this instance and typed to the event's handler type, which
            // AddEventHandler requires.
            eventHandler = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(AssociatedObject, eventHandler);
        }

        private void UnregisterEvent(string name) {

            if (string.IsNullOrWhiteSpace(name)) {
                return;
            }

            // Nothing was registered, for example because the name was blank, so there is nothing
            // to remove.
            if (eventHandler == null) {
                return;
            }

            var eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);

            if (eventInfo == null) {
                // The message interpolates the current EventName, which during a rename is already
                // the new name, not the one being unregistered.
                throw new ArgumentException($"{base.GetType().Name}: Can't unregister from the '{EventName}' event.");
            }

            //  *** RemoveEventHandler *** 
            eventInfo.RemoveEventHandler(AssociatedObject, eventHandler);
            eventHandler = null;
        }

        //  *** Event Handler *** 
        private void OnEvent(object sender, object eventArgs) {

            if (Command == null) {
                return;
            }

            object resolvedParameter;

            // Precedence is an explicit CommandParameter first, then the converted event args,
            // then the raw event args.
            if (CommandParameter != null) {
                resolvedParameter = CommandParameter;
            }
            else if (Converter != null) {
                // The converter gets no parameter or culture; it must tolerate nulls for both.
                resolvedParameter = Converter.Convert(eventArgs, typeof(object), null, null);
            }
            else {
                resolvedParameter = eventArgs;
            }

            // CanExecute is checked with the same resolved parameter that Execute receives.
            if (Command.CanExecute(resolvedParameter)) {
                Command.Execute(resolvedParameter);
            }
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue) {
            //  Possible downcast exception here.
            var entryView = (EventToCommand)bindable;

            // Before attachment there is no target; OnAttachedTo registers whatever name is set
            // then.
            if (entryView.AssociatedObject == null) {
                return;
            }

            string oldEventName = (string)oldValue;
            string newEventName = (string)newValue;

            // The old handler is removed before the new one is added, so at most one handler is
            // live.
            entryView.UnregisterEvent(oldEventName);
            entryView.RegisterEvent(newEventName);
        }

        //  BindingProperties are a way to update view properties when the model changes 
        //  you derive your control from the appropriate Behavior<T> and then override the following base class methods.
        //  *** OnAttached *** 
        protected override void OnAttachedTo(View bindable) {
            base.OnAttachedTo(bindable);
            RegisterEvent(EventName);
        }

        //  *** OnDetached *** 
        //  Removes the command handler when the behavior's binding context is detached. 
        //  An event may be detached in cases where the command has been nullified.
        //  Detachment is likely to occur because the binding context has been removed.
        //  This can be easily removed to cover other detachment scenarios.
        protected override void OnDetachingFrom(View bindable) {
            // Runs before base detach, while AssociatedObject is still set, because unregistering
            // reads it.
            UnregisterEvent(EventName);
            base.OnDetachingFrom(bindable);
        }
    }
}
