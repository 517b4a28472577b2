using Lorvavan.Mobile.Models.Ui;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public interface IRootViewInitializer
	{
		/// <summary>
		/// Replaces the app's main page with a new root whose first page is the initial view for
		/// the given lifecycle event.
		/// </summary>
		void SetRootView(AppLifecycleEvent appLifecycleEvent);
	}
}
