/*
 * Shows the shift-offers page: it takes its view model from the "Locator" resource and runs the
 * model's Loaded and Unloaded commands as the page appears and disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Mobile.Bcl;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.Converters;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyShiftOffersIndexView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly MyShiftOffersIndexViewModel viewModel;

        public MyShiftOffersIndexView()
        {
            InitializeComponent();
            // This cast must come after InitializeComponent, which sets the BindingContext
            // binding; if the bound value is not this view model type, the field stays null.
            viewModel = BindingContext as MyShiftOffersIndexViewModel;
        }

        protected override void OnAppearing()
        {
            viewModel.LoadedCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            viewModel.UnloadedCommand.Execute(null);
        }

        private MyShiftOffersIndexView MyShiftOffersIndexViewRoot;

        private void InitializeComponent()
        {
            MyShiftOffersIndexViewRoot = this;
            Style = GetStyle("BasePageStyle");
            ControlTemplate = (ControlTemplate)GetResource("AuthenticatedPageControlTemplate");
            Title = StringResources.MyShiftOffersIndexView_Title;
            SetBinding(BindingContextProperty, new Binding("[MyShiftOffersIndexViewModel]", source: GetResource("Locator")));
            Resources.Add(nameof(MyShiftOfferActionableBooleanConverter), new MyShiftOfferActionableBooleanConverter());
            Resources.Add(nameof(StringVisibilityConverter), new StringVisibilityConverter());

            var titleView = new CustomNavigationTitleView();
            titleView.SetBinding(CustomNavigationTitleView.TitleProperty, new Binding(nameof(Title), source: this));
            titleView.SetValue(CustomNavigationTitleView.ImageProperty, "my_shift_offers_nav_bar.png");
            NavigationPage.SetTitleView(this, titleView);

            BuildLayout();
        }
    }
}
