/*
 * Builds the admin shift-offer page in code, binds it to a view model taken from the application's
 * "Locator" resource, and shows a spinner over a refreshable list that loads more items near its
 * end.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lorvavan.Common.Mobile.Models.Api;
using Lorvavan.Mobile.Ess.Constants;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.Converters;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Localization;

namespace Lorvavan.Mobile.Ess.Views
{
	public partial class AdminShiftOffersIndexView : AuthenticatedContentPage, IEssAdminPage
	{
		private static object FindApplicationResource(string key)
		{
			// A missing key throws KeyNotFoundException naming that key, instead of returning
			// null.
			return Application.Current.Resources.TryGetValue(key, out var value) ? value : throw new KeyNotFoundException(key);
		}

		/// <summary>
		/// The child bindings set no source, so they read from the page's binding context, which
		/// they inherit.
		/// </summary>
		private void InitializeComponent()
		{
			Style = (Style)FindApplicationResource("BasePageStyle");
			ControlTemplate = (ControlTemplate)FindApplicationResource("AuthenticatedPageControlTemplate");
			Title = StringResources.AdminShiftOffersIndexView_Title;
			SetBinding(BindingContextProperty, new Binding("[AdminShiftOffersIndexViewModel]", source: FindApplicationResource("Locator")));

			Resources.Add(nameof(AdminShiftOfferActionableBooleanConverter), new AdminShiftOfferActionableBooleanConverter());

			var titleView = new CustomNavigationTitleView();
			titleView.SetBinding(CustomNavigationTitleView.TitleProperty, new Binding(nameof(Title), source: this));
			titleView.SetValue(CustomNavigationTitleView.ImageProperty, "admin_shift_offers_nav_bar.png");
			NavigationPage.SetTitleView(this, titleView);

			var grid = new Grid();

			var activityIndicator = new ActivityIndicator
			{
				Style = (Style)FindApplicationResource("CenteredActivityIndicatorStyle")
			};
			activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading", BindingMode.OneWay));
			grid.Children.Add(activityIndicator);

			var refreshView = new RefreshView
			{
				Style = (Style)FindApplicationResource("DefaultRefreshViewStyle")
			};
			refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing", BindingMode.OneWay));
			refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));

			var collectionView = new CollectionView();
			collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Collection"));
			collectionView.Style = (Style)FindApplicationResource("DefaultCollectionViewStyle");
			collectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, new Binding("LoadMoreCommand"));

			var emptyView = new EmptyCollectionView();
			emptyView.SetBinding(EmptyCollectionView.RefreshCommandProperty, new Binding("RefreshCommand"));
			emptyView.SetBinding(EmptyCollectionView.IsCollectionLoadingProperty, new Binding("IsLoading"));
			emptyView.SetBinding(EmptyCollectionView.IsCollectionRefreshingProperty, new Binding("IsRefreshing"));
			emptyView.SetBinding(EmptyCollectionView.IsCollectionUnloadingProperty, new Binding("IsUnloading"));
			collectionView.EmptyView = emptyView;

			collectionView.ItemTemplate = new DataTemplate(LoadItemTemplate);

			refreshView.Content = collectionView;
			grid.Children.Add(refreshView);

			Content = grid;
		}
	}
}
