/*
 * Holds what both async command forms share: the predicate behind CanExecute, a count of runs in
 * progress that the subclasses raise and lower around each run, and CanExecuteChanged subscribers
 * kept weakly. The event fires by itself only when a command that disallows overlapping runs
 * starts its first run or ends its last; other changes need RaiseCanExecuteChanged.
 */
using System;
using System.Threading;
using System.Windows.Input;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
    /// <summary>
    /// Base of the async commands: CanExecute from a predicate on the parameter, IsExecuting, and
    /// CanExecuteChanged kept in a WeakEventManager.
    /// </summary>
    public abstract class BaseCommand<TCanExecute>
    {
        private readonly Func<TCanExecute, bool> canExecute;
        private readonly WeakEventManager weakEventManager = new WeakEventManager();
        /// <summary>
        /// Changed only through Interlocked, so runs on different threads count correctly.
        /// </summary>
        private int executionCount;

        protected BaseCommand(Func<TCanExecute, bool> canExecute, bool allowsMultipleExecutions)
        {
            this.canExecute = canExecute ?? (_ => true);
            AllowsMultipleExecutions = allowsMultipleExecutions;
        }

        public bool AllowsMultipleExecutions { get; }

        public bool IsExecuting => executionCount > 0;

        public event EventHandler CanExecuteChanged
        {
            add => weakEventManager.AddEventHandler(value);
            remove => weakEventManager.RemoveEventHandler(value);
        }

        /// <summary>
        /// False while running when multiple executions are not allowed; otherwise the predicate decides.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (!AllowsMultipleExecutions && IsExecuting)
                return false;

            return canExecute(parameter == null ? default : (TCanExecute)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            weakEventManager.RaiseEvent(this, EventArgs.Empty, nameof(CanExecuteChanged));
        }

        /// <summary>
        /// Only the 0-to-1 and 1-to-0 transitions count as a change: two runs starting raise the
        /// counter to 1 and then 2, and only the first raises the event.
        /// </summary>
        protected void OnExecutionStarted() => ChangeExecutionCount(Interlocked.Increment(ref executionCount) == 1);

        protected void OnExecutionEnded() => ChangeExecutionCount(Interlocked.Decrement(ref executionCount) == 0);

        private void ChangeExecutionCount(bool isExecutingChanged)
        {
            if (isExecutingChanged && !AllowsMultipleExecutions)
                RaiseCanExecuteChanged();
        }
    }
}
