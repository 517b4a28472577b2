/*
 * Drives page navigation over one wrapped NavigationPage, resolving string keys to page types
 * through the injected dictionary. NavigateTo looks up the type and builds the page with the view
 * instantiator and the parameter. It then pushes the page modally or normally, records the request
 * unless its key is hidden, and closes a flyout main page. Initialize must run first: it stores
 * the NavigationPage and subscribes to Pushed and Popped, so each stack change recomputes
 * CurrentPageKey and reruns the post-processor. The dictionary doubles as the lock object shared
 * by NavigateTo and the key update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui;
using Xamarin.Forms;
using Lorvavan.Mobile.Bcl.Extensions;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation
{
    public class NavigationService
        : INavigationService
        , INotifyPropertyChanged
    {
        #region events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region public properties

        public bool IsInitialized { get; private set; }

        public string CurrentPageKey
        {
            get { return currentPageKey; }
            // Raises PropertyChanged only when the key actually changes, so assigning the same key
            // twice notifies once.
            set
            {
                if (currentPageKey == value) return;
                currentPageKey = value;
                RaisePropertyChanged(nameof(CurrentPageKey));
            }
        }

        #endregion

        private readonly IViewInstantiator viewInstantiator;
        private readonly IPageInstancePostProcessor pageInstancePostProcessor;
        private readonly ILogger logger;
        private readonly global::System.Collections.Generic.IDictionary<string, Type> pagesByKey;
        /// <summary>
        /// Keys whose requests are never recorded as the last navigation request.
        /// </summary>
        private readonly HashSet<string> hiddenNavigationRequests;

        /// <summary>
        /// Most recent recorded request; null before any recorded navigation and after GoBack.
        /// </summary>
        private NavigationRequest lastNavigationRequest;
        private NavigationPage navigationPage;
        private string currentPageKey;

        public NavigationService(IViewInstantiator vi, IPageInstancePostProcessor pipp, global::System.Collections.Generic.IDictionary<string, Type> navigationDictionary, IEnumerable<string> hiddenNavigationRequestsEnumerable, ILogger l)
        {
            this.viewInstantiator = vi;
            this.pageInstancePostProcessor = pipp;
            this.pagesByKey = navigationDictionary;
            // A null list becomes an empty set, and the HashSet collapses duplicate keys.
            hiddenNavigationRequestsEnumerable = hiddenNavigationRequestsEnumerable ?? Enumerable.Empty<string>();
            this.hiddenNavigationRequests = new HashSet<string>(hiddenNavigationRequestsEnumerable);
            this.logger = l;

            this.IsInitialized = false;
        }

        // The destructor, called when the instance of NavigationService is destroyed (by GC) or waiting for destruction.
        ~NavigationService()
        {
            // Nothing was subscribed if Initialize never ran, so there is nothing to detach.
            if (this.navigationPage == null) return;

            this.navigationPage.Pushed -= OnPageChange;
            this.navigationPage.Popped -= OnPageChange;
            this.pagesByKey.Clear();
        }

        /// <summary>
        /// A hidden key leaves the previously stored request in place rather than clearing it:
        /// navigating to A and then to hidden B keeps A as the last request.
        /// </summary>
        private void StoreNavigationRequest(string pageKey, object parameter)
        {
            // Don't store the ones unwanted as "last" -
            // Typically used for views which can't be resumed, or
            // those which are a part of a main navigation.
            if (this.hiddenNavigationRequests.Contains(pageKey)) return;

            this.lastNavigationRequest = new NavigationRequest(pageKey, parameter);
        }

        #region interface methods

        public void GoBack()
        {
            // Modal pages are popped first, so while any modal page is open only the top modal
            // closes and the navigation stack is untouched; the pop is not awaited.
            if (this.navigationPage.Navigation.ModalStack.Any())
                this.navigationPage.Navigation.PopModalAsync();
            else
                this.navigationPage.PopAsync();

            // Going back forgets the last request, so GetLastNavigationRequest returns null until
            // the next recorded navigation.
            this.lastNavigationRequest = null;
        }

        public void NavigateTo(string pageKey)
            => NavigateTo(pageKey, null);

        public void NavigateTo(string pageKey, object parameter)
        {
            this.logger.LogInfo($"pageKey: {pageKey}, parameter: {parameter ?? "NULL"}");

            lock (pagesByKey)
            {
                // An unknown key throws before any page is built or any stack is touched.
                if (!pagesByKey.ContainsKey(pageKey))
                    throw new ArgumentException("No such page \"" + pageKey + "\".", nameof(pageKey));

                // We need to instantiate a view, to provide an InputParameter.
                Type pageType = pagesByKey[pageKey];
                Page page = viewInstantiator.InitializeView<Page>(pageType, parameter);
                // The push is started but not awaited, so the request is stored and the flyout
                // closed while the page may still be appearing.
                _ = DisplayPageAsync(page);

                StoreNavigationRequest(pageKey, parameter);

                // Checking for and closing Flyout
                if (Application.Current?.MainPage is FlyoutPage flyoutPage)
                {
                    flyoutPage.IsPresented = false;
                }
            }
        }

        /// <summary>
        /// Gets the last requested navigation request before the current one.
        /// </summary>
        /// <returns>
        /// The last navigation request.
        /// </returns>
        public NavigationRequest GetLastNavigationRequest()
        {
            return this.lastNavigationRequest;
        }

        public void ClearNavigationHistory()
        {
            // Returns without change when the wrapped page has no navigation; Initialize must have
            // run, since navigationPage itself is dereferenced here.
            if (this.navigationPage.Navigation == null) return;

            if (!this.navigationPage.Navigation.NavigationStack.Any()) return;

            // ToList takes a snapshot because RemovePage changes NavigationStack during the loop;
            // every page except the current one is removed, and the modal stack is left alone.
            foreach (Page page in this.navigationPage.Navigation.NavigationStack.ToList())
            {
                if (page == this.navigationPage.CurrentPage) continue;

                try
                {
                    // A failure removing one page is ignored so the remaining pages are still
                    // attempted.
                    this.navigationPage.Navigation.RemovePage(page);
                }
                catch { }
            }
        }

        /// <summary>
        /// Initialize the NavigationService, which wraps the inputted navigation page.
        /// </summary>
        public void Initialize(NavigationPage navigation)
        {
            this.navigationPage = navigation;

            // Wireup events to keep track of current page key.
            this.navigationPage.Pushed += OnPageChange;
            this.navigationPage.Popped += OnPageChange;

            // Computes the key for the page already on screen, because Pushed and Popped only
            // report later changes.
            UpdateCurrentPageKey();

            this.IsInitialized = true;
        }

        #endregion

        private Task DisplayPageAsync(Page page)
        {
            // IsModal chooses between the modal stack and the navigation stack; GoBack later pops
            // the modal stack whenever it holds anything.
            if (page.IsModal())
            {
                return this.navigationPage.Navigation.PushModalAsync(page);
            }

            return this.navigationPage.PushAsync(page);
        }

        private void OnPageChange(object sender, NavigationEventArgs e)
        {
            UpdateCurrentPageKey();
        }

        private void RaisePropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void UpdateCurrentPageKey()
        {
            lock (this.pagesByKey)
            {
                Page currentPage = this.navigationPage?.CurrentPage;
                if (currentPage == null) return;

                Type pageType = currentPage.GetType();
                // Matches the exact runtime type, not base types, so a subclass of a registered
                // page yields null; if several keys map to one type, the first key the dictionary
                // enumerates wins. Example: with {"Home": HomePage} and HomePage on top, the key
                // becomes "Home".
                string currentPageKey = this.pagesByKey.Values.Contains(pageType)
                                            ? this.pagesByKey.First(p => p.Value == pageType).Key
                                            : null;

                // The key is set, possibly to null, before post-processing, which runs for every
                // current page including unregistered ones.
                this.CurrentPageKey = currentPageKey;

                // Apply the post-processor
                this.pageInstancePostProcessor?.ApplyPostProcessing(currentPage);
            }
        }
    }
}
