/*
 * Recolors the bars for each page passed to ApplyPostProcessing through IEssBarColorChanger.
 * IEssAdminPage pages get admin colors and IEssUserPage pages get user colors.
 */
using Xamarin.Forms;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Styling;

namespace Lorvavan.Mobile.Ess.Initialization
{
	public class EssPageInstancePostProcessor : IPageInstancePostProcessor
	{
		private readonly IEssBarColorChanger essBarColorChanger;

		public EssPageInstancePostProcessor(IEssBarColorChanger ebcc)
		{
			essBarColorChanger = ebcc;
		}

		private void ApplyAdminStyling()
		{
			essBarColorChanger.SetAdminColors();
		}

		private void ApplyUserStyling()
		{
			essBarColorChanger.SetUserColors();
		}

		public void ApplyPostProcessing(Page page)
		{
			if (page is IEssAdminPage)
				ApplyAdminStyling();

			// The two checks are independent. A page that implements both interfaces ends with
			// user colors, and a page that implements neither keeps the current colors.
			if (page is IEssUserPage)
				ApplyUserStyling();
		}
	}
}
