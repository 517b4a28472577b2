using System;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyNotificationsIndexView : IEssUserPage
    {
        #region Constructor

        /// <summary>
        /// Initializes the <see cref="MyNotificationsIndexView"/>.
        /// </summary>
        public MyNotificationsIndexView()
        {
            InitializeComponent();

            // BindingContext is set in XAML from the Locator, so it exists once
            // InitializeComponent returns; reading it earlier would yield null.
            viewModel = BindingContext as MyNotificationsIndexViewModel;
        }

        /// <summary>
        /// Initializes the <see cref="MyNotificationsIndexView"/> opened from a notification; the
        /// list shows that notification among the others.
        /// </summary>
        public MyNotificationsIndexView(Guid notificationGuid) : this()
        {
        }

        #endregion

        #region Override Methods

        protected override void OnAppearing()
        {
            // Runs on every appearance, so returning to this page reloads the list; paired with
            // UnloadedCommand on disappearing.
            viewModel?.LoadedCommand?.Execute(null);
        }

        protected override void OnDisappearing()
        {
            viewModel?.UnloadedCommand?.Execute(null);
        }

        #endregion

        #region Fields

        private readonly MyNotificationsIndexViewModel viewModel;

        #endregion
    }
}
