/*
 * Shorthand extension methods for MvvmLight RelayCommand and RelayCommand<T> that forward to
 * Execute and CanExecute, passing null when the command takes no parameter.
 */
using GalaSoft.MvvmLight.Command;

namespace Lorvavan.Mobile.Bcl.Xamarin.Extensions
{
    public static class RelayCommandExtensions
    {
        /// <summary>
        /// The instance Execute takes an argument, so this lets callers write command.Execute()
        /// with none.
        /// </summary>
        public static void Execute(this RelayCommand relayCommand)
        {
            relayCommand.Execute(null);
        }

        public static void Execute<T>(this RelayCommand<T> relayCommand, T parameter)
        {
            relayCommand.Execute(parameter);
        }

        public static bool CanExecute(this RelayCommand relayCommand)
        {
            return relayCommand.CanExecute(null);
        }

        public static bool CanExecute<T>(this RelayCommand<T> relayCommand, T parameter)
        {
            return relayCommand.CanExecute(parameter);
        }
    }
}
