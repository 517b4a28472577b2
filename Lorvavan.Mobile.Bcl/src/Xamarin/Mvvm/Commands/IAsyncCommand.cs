/*
 * ICommand contracts adding awaitable execution, an executing flag, a multiple-execution setting
 * and a CanExecuteChanged trigger. The generic one is contravariant in T, so an
 * IAsyncCommand<object> can stand in for an IAsyncCommand<string>.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands
{
    public interface IAsyncCommand : ICommand
    {
        bool IsExecuting { get; }
        bool AllowsMultipleExecutions { get; }
        Task ExecuteAsync();
        void RaiseCanExecuteChanged();
    }

    public interface IAsyncCommand<in T> : ICommand
    {
        bool IsExecuting { get; }
        bool AllowsMultipleExecutions { get; }
        Task ExecuteAsync(T parameter);
        void RaiseCanExecuteChanged();
    }
}
