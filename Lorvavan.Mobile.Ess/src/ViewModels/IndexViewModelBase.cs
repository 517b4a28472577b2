/*
 * Base for paged list view models. A derived class supplies PopulateCollectionAsync(pageIndex),
 * and this class owns Collection, the current page index and the refresh and loading flags.
 * Loading the view runs the derived LoadedExecuted hook and then starts RefreshCommand, which
 * clears the list and fetches page 0. LoadMoreCommand fetches the next page and appends it.
 * IsRefreshing and IsLoading act as a shared guard: a Refresh or LoadMore that starts while either
 * flag is set does nothing. Unloading sets IsUnloading and resets state through
 * InitializeVariablesBase, which also calls the derived InitializeVariables.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Reporting;
using Lorvavan.Mobile.Bcl.Xamarin.Collections;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Commands;

namespace Lorvavan.Mobile.Ess.ViewModels
{
    public abstract class IndexViewModelBase<T> : ViewModelBase
    {
        protected readonly IAppCenterAnalyticsLogger appCenterAnalyticsLogger;
        protected readonly ILogger logger;

        public const int ITEMS_BATCH_SIZE = 20;

        /// <summary>
        /// Zero-based page index. Refresh resets it to 0 and LoadMore increments it before
        /// fetching, so the first LoadMore after a refresh requests page 1.
        /// </summary>
        protected int currentPageIndex;
        protected bool isRefreshing;
        protected bool isLoading;
        /// <summary>
        /// InitializeVariablesBase does not reset this flag, so it stays true from unload until the
        /// next load sets it false.
        /// </summary>
        protected bool isUnloading;

        protected ObservableCollection<T> collection;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set => Set(nameof(IsRefreshing), ref isRefreshing, value);
        }
        public bool IsLoading
        {
            get => isLoading;
            set => Set(nameof(IsLoading), ref isLoading, value);
        }
        public bool IsUnloading
        {
            get => isUnloading;
            set => Set(nameof(IsUnloading), ref isUnloading, value);
        }
        public ObservableCollection<T> Collection
        {
            get => collection;
            set => Set(nameof(Collection), ref collection, value);
        }

        public RelayCommand LoadedCommand { get; protected set; }
        public RelayCommand UnloadedCommand { get; protected set; }
        public AsyncCommand RefreshCommand { get; protected set; }
        public AsyncCommand LoadMoreCommand { get; protected set; }
        public RelayCommand<Guid> ViewItemCommand { get; protected set; }

        protected IndexViewModelBase(IAppCenterAnalyticsLogger acal, ILogger l)
        {
            this.appCenterAnalyticsLogger = acal;
            this.logger = l;

            // This calls the abstract InitializeVariables from the base constructor. A derived
            // override therefore runs before the derived constructor body and cannot rely on
            // fields assigned there.
            this.InitializeVariablesBase();

            this.LoadedCommand = new RelayCommand(this.LoadedExecutedBase);
            this.UnloadedCommand = new RelayCommand(this.UnloadedExecuted);
            this.RefreshCommand = new AsyncCommand(this.RefreshExecuted);
            this.LoadMoreCommand = new AsyncCommand(this.LoadMoreExecuted);
            this.ViewItemCommand = new RelayCommand<Guid>(this.ViewItemExecuted);
        }

        protected void InitializeVariablesBase()
        {
            this.logger.LogEmptyTrace();

            // Replaces Collection with a new instance rather than clearing the old one.
            this.Collection = new ObservableCollection<T>();
            this.IsRefreshing = false;
            this.IsLoading = false;
            this.currentPageIndex = 0;

            this.InitializeVariables();
        }

        protected void LoadedExecutedBase()
        {
            this.logger.LogEmptyTrace();
            this.appCenterAnalyticsLogger.LogEmptyEventAsync(this.GetType().Name);

            this.IsUnloading = false;

            this.LoadedExecuted();

            // The refresh task is started without being awaited, so LoadedExecutedBase returns
            // before the first page arrives.
            this.RefreshCommand.ExecuteAsync();
        }

        protected virtual void LoadedExecuted()
        {

        }

        protected async Task RefreshExecuted()
        {
            this.logger.LogEmptyTrace();

            if (this.IsRefreshing || this.IsLoading)
            {
                this.logger.LogDebug($"{nameof(this.IsRefreshing)}: {this.IsRefreshing} | {nameof(this.IsLoading)}: {this.IsLoading} > Skipping operation");

                return;
            }

            // The index reset and the Clear happen before the fetch, so the list is empty while
            // the refresh is running.
            this.currentPageIndex = 0;
            this.IsRefreshing = true;
            this.Collection.Clear();
            List<T> localCollection;
            try
            {
                localCollection = await this.PopulateCollectionAsync(this.currentPageIndex);
            }
            finally
            {
                this.IsRefreshing = false;
            }

            // A null or empty first page leaves the cleared collection as it is.
            if (localCollection.IsNullOrEmpty())
                return;

            // We need to replace the collection to ensure the UI refreshes since other properties might be dependent on this one
            this.Collection = new ObservableCollection<T>(localCollection);
        }

        protected async Task LoadMoreExecuted()
        {
            this.logger.LogEmptyTrace();

            if (this.IsRefreshing || this.IsLoading)
            {
                this.logger.LogDebug($"{nameof(this.IsRefreshing)}: {this.IsRefreshing} | {nameof(this.IsLoading)}: {this.IsLoading} > Skipping operation");

                return;
            }

            this.IsLoading = true;
            List<T> localCollection;
            try
            {
                // The index is incremented before the call and stays incremented even if the page
                // comes back empty. Starting from 0, this requests page 1 and the index remains 1
                // afterwards.
                localCollection = await this.PopulateCollectionAsync(++this.currentPageIndex);
            }
            finally
            {
                this.IsLoading = false;
            }

            if (localCollection.IsNullOrEmpty())
            {
                this.logger.LogDebug("Collection is null or empty, skipping operation");

                return;
            }

            // Appends to the existing instance, whereas RefreshExecuted replaces the whole
            // collection.
            this.Collection.AddRange(localCollection);
        }

        protected void UnloadedExecuted()
        {
            this.logger.LogEmptyTrace();

            // Set before the reset so the flag already reads true while InitializeVariablesBase
            // and the derived InitializeVariables run.
            this.IsUnloading = true;

            this.InitializeVariablesBase();
        }

        protected abstract void InitializeVariables();

        /// <summary>
        /// Returns the items for the given zero-based page. A null or empty result adds nothing:
        /// Refresh leaves the list cleared and LoadMore skips the append.
        /// </summary>
        protected abstract Task<List<T>> PopulateCollectionAsync(int pageIndex);

        /// <summary>
        /// Receives the Guid that ViewItemCommand was executed with.
        /// </summary>
        protected abstract void ViewItemExecuted(Guid itemGuid);
    }
}
