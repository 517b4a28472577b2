using Lorvavan.Common.Api.Transport;
using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Backend;
using Lorvavan.Mobile.DataAccessLayer.DataContext;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.Implementations;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.Resources.Localize;
using Lorvavan.Mobile.Ess.RxDialogs;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;
using Lorvavan.Mobile.Models;
using Lorvavan.Mobile.Models.Factory;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyShiftOffersIndexView : AuthenticatedContentPage, IEssUserPage
    { }
}
