using System.Runtime.CompilerServices;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Services;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MySchedulesIndexView : AuthenticatedContentPage, IEssUserPage
    {
    }
}
