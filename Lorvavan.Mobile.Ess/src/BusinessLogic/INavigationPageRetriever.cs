using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public interface INavigationPageRetriever
	{
		/// <summary>
		/// The navigation page shown in the root tabbed page, or null before the root view exists.
		/// </summary>
		NavigationPage GetNavigationPage();
	}
}
