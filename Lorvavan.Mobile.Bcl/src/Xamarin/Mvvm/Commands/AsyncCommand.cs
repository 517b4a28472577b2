/*
 * Turns a Task-returning delegate into a command. ExecuteAsync checks CanExecute, then brackets
 * the awaited work with the base class's execution counter and lets exceptions reach its caller.
 * Execute, the async void entry that bindings call, awaits ExecuteAsync and passes any exception
 * to the optional callback. The plain form adapts a parameterless predicate to
 * BaseCommand<object>, while the generic form casts the binding parameter to T.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
    /// <summary>
    /// A command whose work is a Task. It runs only when CanExecute is true. An exception from Execute goes
    /// to onException (and is otherwise dropped); one from ExecuteAsync goes to the caller.
    /// </summary>
    public class AsyncCommand : BaseCommand<object>, IAsyncCommand
    {
        private readonly Func<Task> execute;
        private readonly Action<Exception> onException;
        private readonly bool continueOnCapturedContext;

        public AsyncCommand(
            Func<Task> execute,
            Func<bool> canExecute = null,
            Action<Exception> onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
            : base(canExecute == null ? null : new Func<object, bool>(_ => canExecute()), allowsMultipleExecutions)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.onException = onException;
            this.continueOnCapturedContext = continueOnCapturedContext;
        }

        public async Task ExecuteAsync()
        {
            // When disallowed, the call returns at once without running the work or changing the
            // counter.
            if (!CanExecute(null))
                return;

            OnExecutionStarted();
            try
            {
                // With continueOnCapturedContext left false, OnExecutionEnded and any
                // CanExecuteChanged it raises may run on a thread-pool thread rather than the UI
                // thread.
                await execute().ConfigureAwait(continueOnCapturedContext);
            }
            finally
            {
                // Runs even when the work throws, so a command that disallows overlapping runs
                // cannot stay disabled after a failure.
                OnExecutionEnded();
            }
        }

        public async void Execute(object parameter)
        {
            try
            {
                await ExecuteAsync().ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception ex)
            {
                onException?.Invoke(ex);
            }
        }
    }

    /// <summary>
    /// The same with a typed parameter, which CanExecute's predicate also receives.
    /// </summary>
    public class AsyncCommand<T> : BaseCommand<T>, IAsyncCommand<T>
    {
        private readonly Func<T, Task> execute;
        private readonly Action<Exception> onException;
        private readonly bool continueOnCapturedContext;

        public AsyncCommand(
            Func<T, Task> execute,
            Func<T, bool> canExecute = null,
            Action<Exception> onException = null,
            bool continueOnCapturedContext = false,
            bool allowsMultipleExecutions = true)
            : base(canExecute, allowsMultipleExecutions)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.onException = onException;
            this.continueOnCapturedContext = continueOnCapturedContext;
        }

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
                return;

            OnExecutionStarted();
            try
            {
                await execute(parameter).ConfigureAwait(continueOnCapturedContext);
            }
            finally
            {
                OnExecutionEnded();
            }
        }

        public async void Execute(object parameter)
        {
            try
            {
                // A null parameter becomes default(T), such as 0 for int. A parameter of another
                // type throws InvalidCastException inside the try, so it reaches onException.
                await ExecuteAsync(parameter == null ? default : (T)parameter).ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception ex)
            {
                onException?.Invoke(ex);
            }
        }
    }
}
