// Stand-in for Xamarin.Forms.Platform.Android.AppCompat.Platform (no phone here): what an activity shows of a
// Xamarin.Forms Application. It is the application's navigation for modals (NavigationProxy.Inner), and it sends
// Appearing/Disappearing where Android's renderers do: when a page is put on the screen or taken off it (MainPage
// set, modal push/pop, activity resume/pause), on NavigationPage push/pop/pop-to-root and on a tab change.
// Renderers mark every element they draw as platform-enabled; so does this (alerts and layout need it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Android
{
    public class Platform : INavigation, IDisposable
    {
        readonly FormsAppCompatActivity activity;
        readonly Application application;
        readonly List<Page> modals = new List<Page>();
        readonly HashSet<Element> hooked = new HashSet<Element>();
        readonly Dictionary<MultiPage<Page>, Page> shownTabs = new Dictionary<MultiPage<Page>, Page>();

        internal Platform(FormsAppCompatActivity activity, Application application)
        {
            this.activity = activity;
            this.application = application;
            application.DescendantAdded += OnDescendantAdded;
        }

        /// <summary>The root page (the application's MainPage when it was set).</summary>
        public Page Page { get; private set; }

        /// <summary>The page on top: the last modal, otherwise the root page.</summary>
        public Page TopPage => modals.Count > 0 ? modals[modals.Count - 1] : Page;

        public IReadOnlyList<Page> ModalStack => modals.ToList();

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        internal void SetPage(Page newRoot)
        {
            if (Page == newRoot)
                return;
            if (activity.IsResumed)
                TopPage?.SendDisappearing();
            modals.Clear();
            Page = newRoot;
            application.NavigationProxy.Inner = this;
            if (newRoot == null)
                return;
            Hook(newRoot);
            if (activity.IsResumed)
                newRoot.SendAppearing();
        }

        internal void OnResume() => TopPage?.SendAppearing();

        internal void OnPause() => TopPage?.SendDisappearing();

        internal bool SendBackButtonPressed() => TopPage?.SendBackButtonPressed() ?? false;

        /// <summary>
        /// The animated argument is ignored and no renderer is made: the modal only goes on the
        /// list, and Appearing comes after one yield. Android draws the modal and animates it in.
        /// </summary>
        public async Task PushModalAsync(Page modal, bool animated)
        {
            if (activity.IsResumed)
                TopPage?.SendDisappearing();
            modals.Add(modal);
            Hook(modal);
            await Task.Yield();
            if (TopPage == modal && activity.IsResumed)
                modal.SendAppearing();
        }

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);

        /// <summary>
        /// The animated argument is ignored here as well, and nothing is drawn or animated: the
        /// popped page only leaves the list.
        /// </summary>
        public async Task<Page> PopModalAsync(bool animated)
        {
            if (modals.Count == 0)
                throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
            Page modal = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            modal.SendDisappearing();
            await Task.Yield();
            if (activity.IsResumed)
                TopPage?.SendAppearing();
            return modal;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public void InsertPageBefore(Page page, Page before) => throw NotGlobal("InsertPageBefore");
        public void RemovePage(Page page) => throw NotGlobal("RemovePage");
        public Task PushAsync(Page page) => throw NotGlobal("PushAsync");
        public Task PushAsync(Page page, bool animated) => throw NotGlobal("PushAsync");
        public Task<Page> PopAsync() => throw NotGlobal("PopAsync");
        public Task<Page> PopAsync(bool animated) => throw NotGlobal("PopAsync");
        public Task PopToRootAsync() => throw NotGlobal("PopToRootAsync");
        public Task PopToRootAsync(bool animated) => throw NotGlobal("PopToRootAsync");

        static InvalidOperationException NotGlobal(string what) =>
            new InvalidOperationException($"{what} is not supported globally on Android, please use a NavigationPage.");

        public void Dispose()
        {
            application.DescendantAdded -= OnDescendantAdded;
            foreach (Element e in hooked)
            {
                if (e is NavigationPage nav)
                {
                    nav.Pushed -= OnPushed;
                    nav.Popped -= OnPopped;
                    nav.PoppedToRoot -= OnPoppedToRoot;
                }
                else if (e is MultiPage<Page> tabs)
                    tabs.CurrentPageChanged -= OnCurrentPageChanged;
            }
            hooked.Clear();
            if (application.NavigationProxy.Inner == this)
                application.NavigationProxy.Inner = null;
        }

        /// <summary>True when the page is shown now: the activity is resumed and the page is in the visible chain.</summary>
        bool IsOnScreen(Page page)
        {
            if (!activity.IsResumed)
                return false;
            for (Page p = TopPage; p != null; p = (p as IPageContainer<Page>)?.CurrentPage)
                if (p == page)
                    return true;
            return false;
        }

        void OnDescendantAdded(object sender, ElementEventArgs e) => HookOne(e.Element);

        void Hook(Element root)
        {
            HookOne(root);
            foreach (Element child in ((IElementController)root).LogicalChildren.ToList())
                Hook(child);
        }

        void HookOne(Element e)
        {
            if (e is VisualElement ve)
                ve.IsPlatformEnabled = true;
            if (!hooked.Add(e))
                return;
            if (e is NavigationPage nav)
            {
                nav.Pushed += OnPushed;
                nav.Popped += OnPopped;
                nav.PoppedToRoot += OnPoppedToRoot;
            }
            else if (e is MultiPage<Page> tabs)
            {
                shownTabs[tabs] = tabs.CurrentPage;
                tabs.CurrentPageChanged += OnCurrentPageChanged;
            }
        }

        void OnPushed(object sender, NavigationEventArgs e)
        {
            var nav = (NavigationPage)sender;
            Hook(e.Page);
            if (!IsOnScreen(nav))
                return;
            IReadOnlyList<Page> stack = nav.Navigation.NavigationStack;
            if (stack.Count > 1)
                stack[stack.Count - 2].SendDisappearing();
            e.Page.SendAppearing();
        }

        void OnPopped(object sender, NavigationEventArgs e)
        {
            var nav = (NavigationPage)sender;
            if (!IsOnScreen(nav))
                return;
            e.Page.SendDisappearing();
            nav.CurrentPage?.SendAppearing();
        }

        void OnPoppedToRoot(object sender, NavigationEventArgs e)
        {
            var nav = (NavigationPage)sender;
            if (!IsOnScreen(nav))
                return;
            if (e is PoppedToRootEventArgs popped)
                foreach (Page p in popped.PoppedPages)
                    p.SendDisappearing();
            nav.CurrentPage?.SendAppearing();
        }

        void OnCurrentPageChanged(object sender, EventArgs e)
        {
            var tabs = (MultiPage<Page>)sender;
            shownTabs.TryGetValue(tabs, out Page previous);
            shownTabs[tabs] = tabs.CurrentPage;
            if (!IsOnScreen(tabs))
                return;
            previous?.SendDisappearing();
            tabs.CurrentPage?.SendAppearing();
        }
    }
}
