using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;

namespace Lorvavan.Mobile.Ess.Views
{
	public partial class AdminShiftOffersIndexView : AuthenticatedContentPage, IEssAdminPage
	{
	}
}
