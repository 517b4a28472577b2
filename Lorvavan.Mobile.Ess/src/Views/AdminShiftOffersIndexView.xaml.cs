/*
 * Admin page that lists shift offers. It runs its view model's load command each time it appears
 * and the unload command each time it disappears. As an AuthenticatedContentPage, it takes both
 * session locks on construction.
 */
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lorvavan.Mobile.Ess.Controls;

namespace Lorvavan.Mobile.Ess.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminShiftOffersIndexView : AuthenticatedContentPage, IEssAdminPage{

        #region Variables

        readonly AdminShiftOffersIndexViewModel viewModel;

        #endregion

        #region Constructor

        public AdminShiftOffersIndexView(){
            InitializeComponent();
            // The view model comes from the BindingContext bound in InitializeComponent, so it exists only
            // after InitializeComponent.
            viewModel = this.BindingContext as AdminShiftOffersIndexViewModel;
        }

        #endregion

        #region Page Lifecycle

        /// <summary>
        /// Runs on every appearance, not just the first. A BindingContext that is not an
        /// AdminShiftOffersIndexViewModel leaves viewModel null, which makes this throw.
        /// </summary>
        protected override void OnAppearing(){
            viewModel.LoadedCommand.Execute(null);
        }

        /// <summary>
        /// Pairs with LoadedCommand, so load and unload alternate as the page is shown and hidden.
        /// </summary>
        protected override void OnDisappearing(){
            viewModel.UnloadedCommand.Execute(null);
        }

        #endregion

        /// <summary>
        /// Returns whatever CreateShiftOfferItemView builds, typed as object.
        /// </summary>
        private object LoadItemTemplate() => CreateShiftOfferItemView();
    }
}
