using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorvavan.Mobile.Ess;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;

namespace Lorvavan.Mobile.Ess.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MySchedulesIndexView : AuthenticatedContentPage, IEssUserPage
	{
	}
}
