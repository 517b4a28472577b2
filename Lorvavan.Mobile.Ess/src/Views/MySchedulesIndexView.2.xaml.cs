/*
 * Builds the schedules page in code. The view model from the page base class becomes the binding
 * context for the page and its list. The list is then wrapped in a pull-to-refresh container that
 * replaces the page content. Finally, page state properties are bound both ways to the view
 * model's flags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.AppCenter.Analytics;
using Lorvavan.Mobile.Ess.Cells;
using Lorvavan.Mobile.Ess.Controls;
using Lorvavan.Mobile.Ess.PageTypes;
using Lorvavan.Mobile.Ess.ViewModels;
using Lorvavan.Mobile.Models.Ui;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorvavan.Mobile.Ess.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MySchedulesIndexView : AuthenticatedContentPage, IEssUserPage
    {
        public MySchedulesIndexView()
        {
            // Must run first so that SchedulesListView exists from the XAML before it is
            // configured.
            InitializeComponent();


            // Setup ViewModel
            var viewModel = ViewModel as MySchedulesIndexViewModel;

            // If ViewModel is not a MySchedulesIndexViewModel, the cast yields null and the
            // bindings below resolve to nothing.
            SchedulesListView.BindingContext = BindingContext = viewModel;


            // Loading indicator
            SetBinding(IsBusyProperty, new Binding(nameof(MySchedulesIndexViewModel.IsLoading), BindingMode.OneWay));

            // Pull to refresh
            var refreshView = new RefreshView { Content = SchedulesListView };
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding(nameof(MySchedulesIndexViewModel.IsRefreshing), BindingMode.OneWay));
            refreshView.SetBinding(RefreshView.CommandProperty, nameof(MySchedulesIndexViewModel.RefreshCommand));
            // The list moves out of its XAML placement into the RefreshView. Because IsRefreshing
            // is bound one way, the spinner stops only when the view model clears that flag.
            Content = refreshView;


            // Setup List View
            SchedulesListView.SetBinding(ItemsView.ItemsSourceProperty, nameof(MySchedulesIndexViewModel.Collection));
            SchedulesListView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty, nameof(MySchedulesIndexViewModel.LoadMoreCommand));
            // LoadMoreCommand fires once scrolling comes within 3 items of the end of Collection,
            // for example when item 17 of 20 is shown.
            SchedulesListView.RemainingItemsThreshold = 3;


            // Page state
            SetBinding(RefreshCommandProperty, new Binding(nameof(MySchedulesIndexViewModel.RefreshCommand), BindingMode.TwoWay));
            SetBinding(IsLoadingProperty, new Binding(nameof(MySchedulesIndexViewModel.IsLoading), BindingMode.TwoWay));
            SetBinding(IsRefreshingProperty, new Binding(nameof(MySchedulesIndexViewModel.IsRefreshing), BindingMode.TwoWay));
            SetBinding(IsUnloadingProperty, new Binding(nameof(MySchedulesIndexViewModel.IsUnloading), BindingMode.TwoWay));
        }
    }
}
