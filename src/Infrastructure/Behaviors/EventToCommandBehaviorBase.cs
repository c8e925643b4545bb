/*
 * Wires a named event of the attached object to a bound command through reflection. OnAttachedTo
 * records the object, copies its BindingContext and then subscribes; OnDetachingFrom undoes these
 * steps in reverse order. _associatedObject, _eventInfo and _eventHandler are the shared state:
 * Subscribe fills the last two, Unsubscribe uses and clears them, and an EventName change runs
 * both in turn. The subclasses only choose which type the behavior can attach to.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenreLia.Infrastructure.Behaviors
{
    /// <summary>
    /// Executes Command (with CommandParameter) each time the associated object raises the event
    /// named EventName. The behavior's BindingContext follows the associated object's, so Command
    /// can be bound to the view model.
    /// </summary>
    public abstract class EventToCommandBehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehaviorBase<T>), null, propertyChanged: OnEventNameChanged);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehaviorBase<T>));

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehaviorBase<T>));

        private T _associatedObject;
        private EventInfo _eventInfo;
        private Delegate _eventHandler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            // A behavior is not in the visual tree, so it does not inherit a BindingContext;
            // copying it here and on every change lets a binding on Command resolve against the
            // object's view model.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnAssociatedObjectBindingContextChanged;
            Subscribe();
        }

        protected override void OnDetachingFrom(T bindable)
        {
            // Runs before _associatedObject is cleared because RemoveEventHandler needs the object
            // the handler was added to.
            Unsubscribe();
            bindable.BindingContextChanged -= OnAssociatedObjectBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventToCommandBehaviorBase<T>)bindable;
            // An EventName set in XAML before attaching arrives here with no object yet, and
            // OnAttachedTo subscribes later. Once attached, the old handler is removed before the
            // new event is hooked, and an empty name leaves nothing hooked.
            if (behavior._associatedObject == null)
            {
                return;
            }
            behavior.Unsubscribe();
            behavior.Subscribe();
        }

        private void Subscribe()
        {
            if (string.IsNullOrEmpty(EventName))
            {
                return;
            }
            _eventInfo = _associatedObject.GetType().GetRuntimeEvent(EventName);
            if (_eventInfo == null)
            {
                // A name with no matching public event on the runtime type fails at once rather
                // than never running the command.
                throw new ArgumentException($"{GetType().Name}: no event '{EventName}' on {_associatedObject.GetType().Name}");
            }
            var handler = typeof(EventToCommandBehaviorBase<T>).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            // OnEvent takes two object parameters so the same method can be bound to the chosen
            // event's handler type; the delegate is kept so that exact instance can be removed
            // later.
            _eventHandler = handler.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(_associatedObject, _eventHandler);
        }

        private void Unsubscribe()
        {
            if (_eventHandler != null)
            {
                _eventInfo.RemoveEventHandler(_associatedObject, _eventHandler);
            }
            _eventInfo = null;
            _eventHandler = null;
        }

        /// <summary>
        /// Sender and event args are ignored; the command always receives CommandParameter.
        /// </summary>
        private void OnEvent(object sender, object eventArgs)
        {
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }

        private void OnAssociatedObjectBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _associatedObject.BindingContext;
        }
    }
}
