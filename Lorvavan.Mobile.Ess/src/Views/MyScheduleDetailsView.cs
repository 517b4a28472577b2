/*
 * A page whose XAML is compiled at build time, marked with IEssUserPage and derived from
 * AuthenticatedContentPage.
 */
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyScheduleDetailsView : AuthenticatedContentPage, IEssUserPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in this page's XAML.
        /// </summary>
        public MyScheduleDetailsView() => InitializeComponent();
    }
}
