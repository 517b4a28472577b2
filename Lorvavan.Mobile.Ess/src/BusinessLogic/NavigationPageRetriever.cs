/*
 * Returns the app's navigation page, or null while EssApp.Instance is null.
 */
using Xamarin.Forms;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class NavigationPageRetriever : INavigationPageRetriever
	{
		public NavigationPage GetNavigationPage()
		{
			return EssApp.Instance?.GetNavigationPage();
		}
	}
}
