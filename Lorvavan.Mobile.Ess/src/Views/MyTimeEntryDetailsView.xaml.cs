/*
 * Shows a single time entry. The constructor keeps the entry's Guid and the view model that the
 * XAML sets as BindingContext. Appearing asks the view model to load that entry, and disappearing
 * asks it to unload.
 */
using System;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyTimeEntryDetailsView : AuthenticatedContentPage, IEssUserPage
    {
        private readonly Guid timeEntryGuid;
        private readonly MyTimeEntryDetailsViewModel viewModel;

        /// <summary>
        /// Passes Guid.Empty, so the load runs with an empty id.
        /// </summary>
        public MyTimeEntryDetailsView() : this(Guid.Empty)
        {
        }

        public MyTimeEntryDetailsView(Guid timeEntryGuid)
        {
            InitializeComponent();

            this.timeEntryGuid = timeEntryGuid;
            // Read after InitializeComponent because the XAML sets BindingContext there; any other
            // type leaves this null, making both lifecycle calls no-ops.
            this.viewModel = BindingContext as MyTimeEntryDetailsViewModel;
        }

        protected override void OnAppearing()
        {
            // The returned task isn't awaited, so the page appears before loading ends.
            this.viewModel?.LoadedCommand?.ExecuteAsync(this.timeEntryGuid);
        }

        protected override void OnDisappearing()
        {
            this.viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
