/*
 * Raises CanExecuteChanged on MvvmLight relay commands, typed or untyped, and on BaseCommand. Each
 * overload does nothing when given a null command, so callers need no null checks.
 */
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class CommandCanExecuteEventRaiser : ICommandCanExecuteEventRaiser
	{
		public void RaiseCanExecuteChanged(RelayCommand relayCommand)
		{
			relayCommand?.RaiseCanExecuteChanged();
		}

		public void RaiseCanExecuteChanged<T>(RelayCommand<T> relayCommand)
		{
			relayCommand?.RaiseCanExecuteChanged();
		}

		public void RaiseCanExecuteChanged<T>(BaseCommand<T> command)
		{
			command?.RaiseCanExecuteChanged();
		}
	}
}
