/*
 * Builds the shift-offers page in code as a pull-to-refresh list of offers with an empty-state
 * view, and lays a loading spinner over it. Each control is bound by property name to the view
 * model, which supplies the loading and refreshing flags, the list items, and the refresh and
 * load-more commands.
 */
using System.Diagnostics.CodeAnalysis;

using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "These are embedded xml so must match")]
    public partial class MyShiftOffersIndexView : Lorvavan.Mobile.Ess.Controls.AuthenticatedContentPage, IEssUserPage
    {
        private void BuildLayout()
        {
            var loadingIndicator = new ActivityIndicator();
            loadingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding(nameof(MyShiftOffersIndexViewModel.IsLoading), BindingMode.OneWay));

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding(nameof(MyShiftOffersIndexViewModel.IsRefreshing), BindingMode.OneWay));
            refreshView.SetBinding(RefreshView.CommandProperty, new Binding(nameof(MyShiftOffersIndexViewModel.RefreshCommand), BindingMode.TwoWay));

            var collectionView = new CollectionView();
            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(MyShiftOffersIndexViewModel.Collection), BindingMode.TwoWay));
            // The list runs LoadMoreCommand when scrolling reaches the remaining-items threshold,
            // so later pages are appended.
            collectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, new Binding(nameof(MyShiftOffersIndexViewModel.LoadMoreCommand), BindingMode.TwoWay));
            collectionView.ItemTemplate = new DataTemplate(CreateShiftOfferItemView);
            var emptyView = new EmptyCollectionView();
            // The empty view takes its data from the list, so it can run the same refresh command
            // when there are no offers.
            emptyView.SetBinding(EmptyCollectionView.RefreshCommandProperty, new Binding(nameof(MyShiftOffersIndexViewModel.RefreshCommand)));
            collectionView.EmptyView = emptyView;
            refreshView.Content = collectionView;

            // The page's IsBusy flag follows IsLoading, just as the spinner does.
            SetBinding(IsBusyProperty, new Binding(nameof(MyShiftOffersIndexViewModel.IsLoading), BindingMode.TwoWay));

            // A Grid with no rows or columns puts both children in one cell, and the spinner,
            // added last, draws over the list.
            var layout = new Grid();
            layout.Children.Add(refreshView);
            layout.Children.Add(loadingIndicator);
            Content = layout;
        }
    }
}
