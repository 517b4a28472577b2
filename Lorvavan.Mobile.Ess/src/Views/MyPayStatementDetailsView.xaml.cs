using System;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// An MyPayStatement Detail screen.
    /// </summary>
    public partial class MyPayStatementDetailsView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly Guid payStatementGuid;
        private readonly MyPayStatementDetailsViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Lorvavan.Mobile.Ess.Views.MyPayStatementDetailsView"/> class.
        /// </summary>
        public MyPayStatementDetailsView() : this(Guid.Empty) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MyPayStatementDetailsView"/> class.
        /// </summary>
        /// <param name="payStatementGuid">Unique identifier of the Pay Statement to display on this screen.</param>
        public MyPayStatementDetailsView(Guid payStatementGuid)
        {
            InitializeComponent();

            // The view model comes from the XAML-set BindingContext, so this must follow
            // InitializeComponent; if the context is not that type, viewModel stays null and the
            // lifecycle calls below do nothing.
            viewModel = BindingContext as MyPayStatementDetailsViewModel;

            // The parameterless constructor passes Guid.Empty here, which reaches the load command
            // unchanged.
            this.payStatementGuid = payStatementGuid;
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior immediately prior to the <see cref="T:Xamarin.Forms.Page" /> becoming visible.
        /// </summary>
        protected override void OnAppearing()
        {
            // ExecuteAsync is not awaited, so loading runs in the background after the page
            // appears; each reappearance starts a new load for the same identifier.
            viewModel?.LoadedCommand?.ExecuteAsync(payStatementGuid);
        }

        /// <summary>
        /// When overridden, allows application developers to customize behavior as soon as the <see cref="T:Xamarin.Forms.Page" /> becomes invisible.
        /// </summary>
        protected override void OnDisappearing()
        {
            // Pairs with the load in OnAppearing so loading stops when the page closes.
            viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
