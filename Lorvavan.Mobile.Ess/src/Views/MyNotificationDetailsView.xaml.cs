using Lorvavan.Mobile.Ess.ViewModels;
using System;
using Lorvavan.Mobile.Ess.PageTypes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    /// <summary>
    /// Represents a content page that
    /// shows MyNotificationDetails by notification <see cref="Guid"/>.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNotificationDetailsView : IEssUserPage
    {
        /// <summary>
        /// Captured once at construction; every OnAppearing reloads this same notification, so
        /// returning to the page re-fetches it rather than keeping stale data.
        /// </summary>
        private readonly Guid notificationGuid;
        private readonly MyNotificationDetailsViewModel viewModel;

        /// <summary>
        /// Initializes a new empty instance of the <see cref="MyNotificationDetailsView"/> class.
        /// </summary>
        public MyNotificationDetailsView()
            : this(Guid.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MyNotificationDetailsView"/> class
        /// with a notification <see cref="Guid"/>.
        /// </summary>
        public MyNotificationDetailsView(Guid notificationGuid)
        {
            this.notificationGuid = notificationGuid;
            InitializeComponent();
            // Must follow InitializeComponent, because the XAML assigns BindingContext from the
            // Locator; before that call it is null.
            viewModel = BindingContext as MyNotificationDetailsViewModel;
        }

        /// <inheritdoc/>
        protected override void OnAppearing()
        {
            // Not awaited, so the page appears before loading finishes and a load failure does not
            // surface here.
            viewModel?.LoadedCommand?.ExecuteAsync(notificationGuid);
        }

        /// <inheritdoc/>
        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }
    }
}
