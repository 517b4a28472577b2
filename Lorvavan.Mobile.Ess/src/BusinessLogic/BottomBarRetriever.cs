/*
 * Finds the bottom bar grid on whatever page the app's navigation page is currently showing.
 * GetBottomBar gets the navigation page from the injected retriever. It then searches the internal
 * children of that page's current page for an element named "BottomBarGrid". It returns null when
 * there is no navigation page, no current page or no match.
 */
using Xamarin.Forms;
using INavigationPageRetriever = Lorvavan.Mobile.Ess.BusinessLogic.INavigationPageRetriever;

namespace Lorvavan.Mobile.Ess.BusinessLogic
{
	public class BottomBarRetriever : IBottomBarRetriever
	{
		private readonly INavigationPageRetriever navigationPageRetriever;

		public BottomBarRetriever(INavigationPageRetriever npr)
		{
			navigationPageRetriever = npr;
		}

		/// <summary>
		/// A null page casts to a null IPageController, so this overload also returns null for a
		/// null page.
		/// </summary>
		private T GetElementByName<T>(Page page, string elementName) where T : Element
		{
			return GetElementByName<T>((IPageController)page, elementName);
		}

		/// <summary>
		/// Children are searched in InternalChildren order through their name scopes, and the first
		/// child whose scope resolves the name as a T wins.
		/// </summary>
		private T GetElementByName<T>(IPageController pageController, string elementName) where T : Element
		{
			if (pageController == null)
			{
				return null;
			}

			foreach (var item in pageController.InternalChildren)
			{
				var child = NameScopeExtensions.FindByName<T>(item, elementName);

				if (child == null)
				{
					continue;
				}

				return child;
			}

			return null;
		}

		public VisualElement GetBottomBar()
		{
			NavigationPage navigationPage = navigationPageRetriever.GetNavigationPage();

			if (navigationPage == null) return null;

			Grid bottomBarGrid = GetElementByName<Grid>(navigationPage.CurrentPage, "BottomBarGrid");

			return bottomBarGrid;
		}
	}
}
