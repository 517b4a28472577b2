/*
 * Contract for raising CanExecuteChanged on MvvmLight's RelayCommand, its generic form, or the
 * app's BaseCommand<T>.
 */
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
    public interface ICommandCanExecuteEventRaiser
    {
        void RaiseCanExecuteChanged(RelayCommand relayCommand);
        void RaiseCanExecuteChanged<T>(RelayCommand<T> relayCommand);
        void RaiseCanExecuteChanged<T>(BaseCommand<T> command);
    }
}
