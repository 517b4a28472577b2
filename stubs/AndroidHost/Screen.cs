// Part of the stand-in phone's system (stubs/AndroidHost): the screen. It reads what the activity on top shows
// (its Xamarin.Forms page on top, open popups and dialogs) and writes it as text; every element a user can act
// on gets a number (entries, buttons, list items, tiles, tabs, toolbar items, switches, pickers, dialog buttons).
// While a dialog is open only its buttons can be acted on, as on a phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XctPopup = Xamarin.CommunityToolkit.UI.Views.Popup;

namespace AndroidHost
{
    public enum TargetKind { Entry, Button, Item, Tile, Link, Tab, Toolbar, Switch, Picker, Date, Time, Refresh, Menu, DialogButton, DialogInput }

    /// <summary>Something on the screen a user can act on.</summary>
    public class Target
    {
        public int Number { get; internal set; }
        public TargetKind Kind { get; internal set; }
        public string Label { get; internal set; }
        public string AutomationId { get; internal set; }
        public Element Element { get; internal set; }

        /// <summary>Taps it (buttons, items, tiles, tabs...), or types the text into it (entries, pickers, dialog inputs).</summary>
        internal Action<string> Act { get; set; }

        public bool TakesText => Kind == TargetKind.Entry || Kind == TargetKind.Picker || Kind == TargetKind.Date
            || Kind == TargetKind.Time || Kind == TargetKind.DialogInput;

        public override string ToString() => $"[{Number}] {Kind.ToString().ToLowerInvariant()} \"{Label}\"";
    }

    /// <summary>What the screen shows at one moment.</summary>
    public class ScreenShot
    {
        public string Text { get; internal set; }
        public List<Target> Targets { get; } = new List<Target>();

        /// <summary>The page shown (inside tabs and navigation), null when no page is shown.</summary>
        public Page Page { get; internal set; }

        public bool HasDialog { get; internal set; }

        /// <summary>Finds a target by its number, or by its text/automation id (exact, then the only one containing it).</summary>
        public Target Find(string key)
        {
            if (int.TryParse(key, out int n))
                return Targets.FirstOrDefault(t => t.Number == n);
            var exact = Targets.Where(t => string.Equals(t.Label, key, StringComparison.OrdinalIgnoreCase)
                || string.Equals(t.AutomationId, key, StringComparison.OrdinalIgnoreCase)).ToList();
            if (exact.Count > 0)
                return exact[0];
            var partial = Targets.Where(t => (t.Label ?? "").IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0
                || (t.AutomationId ?? "").IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            return partial.Count == 1 ? partial[0] : null;
        }
    }

    public static class Screen
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> itemViews =
            new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        static readonly ConditionalWeakTable<TapGestureRecognizer, StrongBox<(int Count, DateTime Last)>> tapCounts =
            new ConditionalWeakTable<TapGestureRecognizer, StrongBox<(int Count, DateTime Last)>>();
        static readonly TimeSpan DoubleTapTimeout = TimeSpan.FromMilliseconds(300);

        /// <summary>
        /// A tap on the view, as Android's gesture detection counts it: the recognizer fires once it has seen its
        /// NumberOfTapsRequired quick taps (each within the double-tap timeout of the one before); a slower tap counts anew.
        /// </summary>
        static void Tapped(TapGestureRecognizer tap, View view)
        {
            StrongBox<(int Count, DateTime Last)> taps = tapCounts.GetOrCreateValue(tap);
            DateTime now = DateTime.UtcNow;
            taps.Value = (now - taps.Value.Last <= DoubleTapTimeout ? taps.Value.Count + 1 : 1, now);
            if (taps.Value.Count < tap.NumberOfTapsRequired)
                return;
            taps.Value = (0, now);
            tap.SendTapped(view);
        }

        /// <summary>Reads the screen. Call on the UI thread.</summary>
        public static ScreenShot Capture(AndroidSystem system)
        {
            var shot = new ScreenShot();
            var w = new Writer(shot);
            Activity top = system.Top;
            if (top == null)
                w.Line("(home screen: the app shows nothing; \"launch\" starts it)");
            else if (!system.IsInForeground)
                w.Line("(home screen: the app is in the background; \"resume\" brings it back)");
            else if (top is FormsAppCompatActivity forms && forms.Platform?.TopPage is Page page)
            {
                IReadOnlyList<FormsDialog> formsDialogs = PopupManager.OpenDialogs;
                IReadOnlyList<PhoneDialog> phoneDialogs = UserDialogs.OpenDialogs;
                IReadOnlyList<XctPopup> popups = XctPopup.OpenPopups;
                shot.HasDialog = formsDialogs.Count > 0 || phoneDialogs.Count > 0;
                w.Interactive = !shot.HasDialog && popups.Count == 0;
                RenderPage(w, page);
                if (PopupManager.IsBusy(forms))
                    w.Line("(busy)");
                foreach (string title in UserDialogs.LoadingTitles)
                    w.Line($"(loading{(string.IsNullOrEmpty(title) ? "" : ": " + title)})");
                for (int i = 0; i < popups.Count; i++)
                {
                    w.Interactive = !shot.HasDialog && i == popups.Count - 1;
                    w.Line("---- popup ----");
                    w.Depth = 1;
                    RenderView(w, popups[i].Content);
                    w.Depth = 0;
                }
                w.Interactive = true;
                foreach (FormsDialog d in formsDialogs)
                    RenderDialog(w, d);
                foreach (PhoneDialog d in phoneDialogs)
                    RenderDialog(w, d);
            }
            else
                w.Line($"({top.GetType().Name} shows nothing yet)");
            shot.Text = w.ToString();
            return shot;
        }

        static void RenderPage(Writer w, Page page)
        {
            switch (page)
            {
                case TabbedPage tabs:
                    if (tabs.Children.Count > 1)
                    {
                        w.Line("tabs:");
                        foreach (Page child in tabs.Children)
                        {
                            Page tab = child;
                            w.Target(TargetKind.Tab, TabTitle(tab) + (tab == tabs.CurrentPage ? " (current)" : ""),
                                tab.AutomationId, tab, _ => tabs.CurrentPage = tab);
                        }
                    }
                    if (tabs.CurrentPage != null)
                        RenderPage(w, tabs.CurrentPage);
                    return;
                case NavigationPage nav:
                    if (nav.CurrentPage != null)
                        RenderPage(w, nav.CurrentPage);
                    return;
                case FlyoutPage flyout:
                    w.Target(TargetKind.Menu, flyout.IsPresented ? "close menu" : "menu", null, flyout,
                        _ => flyout.IsPresented = !flyout.IsPresented);
                    RenderPage(w, flyout.IsPresented ? flyout.Flyout : flyout.Detail);
                    return;
                case CarouselPage carousel:
                    if (carousel.CurrentPage != null)
                        RenderPage(w, carousel.CurrentPage);
                    return;
            }

            w.Shot.Page = page;
            bool hasBack = page.Parent is NavigationPage parentNav && parentNav.Navigation.NavigationStack.Count > 1
                && NavigationPage.GetHasBackButton(page);
            w.Line($"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} =={(hasBack ? "  (back: <-)" : "")}");
            if (page.IsBusy)
                w.Line("(busy)");
            if (page.Parent is NavigationPage && NavigationPage.GetTitleView(page) is View titleView)
                RenderView(w, titleView);
            foreach (ToolbarItem item in page.ToolbarItems)
            {
                ToolbarItem ti = item;
                w.Target(TargetKind.Toolbar, ti.Text ?? ti.AutomationId ?? (ti.IconImageSource as FileImageSource)?.File, ti.AutomationId,
                    ti, _ => ((IMenuItemController)ti).Activate(), ti.IsEnabled);
            }
            if (page is ContentPage content && content.ControlTemplate != null)
                RenderChildren(w, content); // the template's views, the page's content in its ContentPresenter
            else if (page is ContentPage content2 && content2.Content != null)
                RenderView(w, content2.Content);
        }

        static string TabTitle(Page tab) =>
            !string.IsNullOrEmpty(tab.Title) ? tab.Title
            : tab is NavigationPage nav && nav.RootPage != null ? TabTitle(nav.RootPage)
            : tab.GetType().Name;

        static void RenderView(Writer w, Element e)
        {
            if (e == null || e is VisualElement ve && !ve.IsVisible)
                return;
            bool enabled = !(e is VisualElement v0) || v0.IsEnabled;
            View view = e as View;
            TapGestureRecognizer tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

            switch (e)
            {
                case Label label:
                    RenderLabel(w, label, tap, enabled);
                    return;
                case Entry entry:
                    w.Target(TargetKind.Entry, entry.Placeholder ?? entry.AutomationId ?? "entry", entry.AutomationId, entry,
                        text => Type(entry, text), enabled, Masked(entry.Text, entry.IsPassword));
                    return;
                case Editor editor:
                    w.Target(TargetKind.Entry, editor.Placeholder ?? editor.AutomationId ?? "editor", editor.AutomationId, editor,
                        text => Type(editor, text), enabled, editor.Text ?? "");
                    return;
                case SearchBar search:
                    // Typing into a search bar here always presses its search button right after
                    // the text is set. On Android, SearchButtonPressed fires only when the user
                    // submits from the keyboard, so typed text alone does not start a search
                    // there.
                    w.Target(TargetKind.Entry, search.Placeholder ?? search.AutomationId ?? "search", search.AutomationId, search,
                        text => { Type(search, text); search.OnSearchButtonPressed(); }, enabled, search.Text ?? "");
                    return;
                case Button button:
                    w.Target(TargetKind.Button, ButtonLabel(button.Text, button.AutomationId), button.AutomationId, button,
                        _ => button.SendClicked(), enabled);
                    return;
                case ImageButton imageButton:
                    w.Target(TargetKind.Button, imageButton.AutomationId ?? (imageButton.Source as FileImageSource)?.File ?? "image",
                        imageButton.AutomationId, imageButton, _ => imageButton.SendClicked(), enabled);
                    return;
                case Switch sw:
                    w.Target(TargetKind.Switch, sw.AutomationId ?? "switch", sw.AutomationId, sw,
                        _ => sw.IsToggled = !sw.IsToggled, enabled, sw.IsToggled ? "on" : "off");
                    return;
                case CheckBox cb:
                    w.Target(TargetKind.Switch, cb.AutomationId ?? "checkbox", cb.AutomationId, cb,
                        _ => cb.IsChecked = !cb.IsChecked, enabled, cb.IsChecked ? "checked" : "unchecked");
                    return;
                case Picker picker:
                    w.Target(TargetKind.Picker, picker.Title ?? picker.AutomationId ?? "picker", picker.AutomationId, picker,
                        text => Pick(picker, text), enabled,
                        picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "");
                    // The picker takes the chosen option as typed text and selects it at once. On
                    // Android, the Picker renderer opens a dialog that lists the items, and
                    // SelectedIndex changes only when an item is picked in that dialog.
                    w.Line("    options: " + string.Join(" | ", picker.Items));
                    return;
                case DatePicker date:
                    // The date is set straight from the typed text, parsed with the invariant
                    // culture, for example in the yyyy-MM-dd form that is shown. On Android, the
                    // DatePicker renderer opens a date picker dialog and sets Date only when that
                    // dialog is confirmed.
                    w.Target(TargetKind.Date, date.AutomationId ?? "date", date.AutomationId, date,
                        text => date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture), enabled, date.Date.ToString("yyyy-MM-dd"));
                    return;
                case TimePicker time:
                    // The time is set straight from the typed text, parsed with the invariant
                    // culture as hh:mm. On Android, the TimePicker renderer opens a time picker
                    // dialog and sets Time only when that dialog is confirmed.
                    w.Target(TargetKind.Time, time.AutomationId ?? "time", time.AutomationId, time,
                        text => time.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture), enabled, time.Time.ToString(@"hh\:mm"));
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        w.Line("(working...)");
                    return;
                case Image image when image.Source is StreamImageSource data:
                    w.Line($"[image: {data.Stream(System.Threading.CancellationToken.None).Result.Length} bytes]");
                    return;
                case WebView web:
                    w.Line("[web view] " + (web.Source as UrlWebViewSource)?.Url);
                    return;
                case ListView list:
                    RenderListView(w, list);
                    return;
                case ItemsView items:
                    RenderItemsView(w, items);
                    return;
                case RefreshView refresh:
                    if (refresh.IsEnabled)
                        w.Target(TargetKind.Refresh, "pull to refresh", refresh.AutomationId, refresh, _ => refresh.IsRefreshing = true,
                            !refresh.IsRefreshing);
                    RenderView(w, refresh.Content);
                    return;
            }

            if (tap != null && view != null)
            {
                string texts = Texts(view);
                w.Target(TargetKind.Tile, texts.Length > 0 ? texts : view.AutomationId ?? view.GetType().Name, view.AutomationId, view,
                    _ => Tapped(tap, view), enabled);
                w.Depth++;
                RenderChildren(new Writer.OnlyTargets(w), view);
                w.Depth--;
                return;
            }
            RenderChildren(w, e);
        }

        static void RenderChildren(Writer w, Element e)
        {
            if (w is Writer.OnlyTargets only)
            {
                foreach (Element child in ((IElementController)e).LogicalChildren.ToList())
                    RenderView(only, child);
                return;
            }
            foreach (Element child in ((IElementController)e).LogicalChildren.ToList())
                RenderView(w, child);
        }

        static void RenderLabel(Writer w, Label label, TapGestureRecognizer tap, bool enabled)
        {
            string text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            if (string.IsNullOrWhiteSpace(text))
                return;
            if (tap != null)
                w.Target(TargetKind.Tile, Clean(text), label.AutomationId, label, _ => Tapped(tap, label), enabled);
            else
                w.Text(Clean(text));
            if (label.FormattedText != null)
                foreach (Span span in label.FormattedText.Spans)
                {
                    Span s = span;
                    TapGestureRecognizer spanTap = s.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (spanTap != null && !string.IsNullOrWhiteSpace(s.Text))
                        w.Target(TargetKind.Link, Clean(s.Text), label.AutomationId, label, _ => Tapped(spanTap, label), enabled);
                }
        }

        static void RenderListView(Writer w, ListView list)
        {
            var templated = list.TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < templated.Count; g++)
                {
                    var group = ((ITemplatedItemsList<Cell>)templated).GetGroup(g);
                    w.Line("  -- " + CellText(group.HeaderContent) + " --");
                    for (int j = 0; j < group.Count; j++)
                    {
                        int gi = g, ji = j;
                        Cell cell = group[j];
                        w.Target(TargetKind.Item, CellText(cell), list.AutomationId, cell, _ => list.NotifyRowTapped(gi, ji, cell));
                    }
                }
                return;
            }
            if (templated.Count == 0)
                RenderEmpty(w, null);
            for (int i = 0; i < templated.Count; i++)
            {
                int index = i;
                Cell cell = templated[i];
                w.Target(TargetKind.Item, CellText(cell), list.AutomationId, cell, _ => list.NotifyRowTapped(index, cell));
                if (cell is ViewCell { View: not null } viewCell) // what a row holds can be tapped too (buttons in a row)
                {
                    w.Depth++;
                    RenderChildren(new Writer.OnlyTargets(w), viewCell.View);
                    w.Depth--;
                }
            }
        }

        static string CellText(Cell cell) => cell switch
        {
            TextCell t => Clean(string.Join(" | ", new[] { t.Text, t.Detail }.Where(s => !string.IsNullOrWhiteSpace(s)))),
            ViewCell v => Texts(v.View),
            SwitchCell s => $"{s.Text}: {(s.On ? "on" : "off")}",
            EntryCell e => $"{e.Label}: {e.Text}",
            null => "",
            _ => cell.ToString(),
        };

        static void RenderItemsView(Writer w, ItemsView items)
        {
            List<object> list = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            Dictionary<object, View> views = itemViews.GetOrCreateValue(items);
            foreach (object gone in views.Keys.Where(k => !list.Contains(k) && !(items is GroupableItemsView gv0 && gv0.IsGrouped)).ToList())
            {
                items.RemoveLogicalChild(views[gone]);
                views.Remove(gone);
            }
            if (list.Count == 0)
            {
                RenderEmpty(w, items.EmptyView);
                return;
            }
            if (items is GroupableItemsView grouped && grouped.IsGrouped)
            {
                foreach (object group in list)
                {
                    View header = ViewFor(items, views, group, grouped.GroupHeaderTemplate);
                    w.Line("  -- " + (header != null ? Texts(header) : group.ToString()) + " --");
                    if (group is IEnumerable members)
                        foreach (object member in members)
                            RenderItem(w, items, views, member);
                }
                return;
            }
            foreach (object item in list)
                RenderItem(w, items, views, item);
        }

        static void RenderItem(Writer w, ItemsView items, Dictionary<object, View> views, object item)
        {
            View content = ViewFor(items, views, item, items.ItemTemplate);
            string text = content != null ? Texts(content) : item?.ToString();
            TapGestureRecognizer tap = content?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            w.Target(TargetKind.Item, text, content?.AutomationId, content, _ =>
            {
                if (tap != null)
                    Tapped(tap, content);
                else if (items is SelectableItemsView selectable && selectable.SelectionMode == SelectionMode.Single)
                    selectable.SelectedItem = item;
                else if (items is SelectableItemsView multi && multi.SelectionMode == SelectionMode.Multiple)
                {
                    if (multi.SelectedItems.Contains(item)) multi.SelectedItems.Remove(item); else multi.SelectedItems.Add(item);
                }
            });
            if (content != null)
            {
                w.Depth++;
                RenderChildren(new Writer.OnlyTargets(w), content);
                w.Depth--;
            }
        }

        /// <summary>The view the item template makes for an item, made once (as the renderer's view holder does).</summary>
        static View ViewFor(ItemsView items, Dictionary<object, View> views, object item, DataTemplate template)
        {
            if (template == null || item == null)
                return null;
            if (views.TryGetValue(item, out View existing))
                return existing;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, items);
            var view = template.CreateContent() as View;
            if (view == null)
                return null;
            view.BindingContext = item;
            items.AddLogicalChild(view);
            views[item] = view;
            return view;
        }

        static void RenderEmpty(Writer w, object emptyView)
        {
            if (emptyView is string s)
                w.Text(s);
            else if (emptyView is View v)
                RenderView(w, v);
            else
                w.Line("(no items)");
        }

        static void RenderDialog(Writer w, FormsDialog d)
        {
            w.Line("---- dialog ----");
            if (!string.IsNullOrEmpty(d.Title)) w.Line(d.Title);
            if (!string.IsNullOrEmpty(d.Message)) w.Line(d.Message);
            if (d.Kind == FormsDialogKind.Prompt)
                w.Target(TargetKind.DialogInput, "answer (type the text: OK)", null, null, text => d.Answer(text));
            foreach (string b in d.Buttons)
            {
                string button = b;
                if (d.Kind == FormsDialogKind.Prompt)
                    w.Target(TargetKind.DialogButton, button, null, null, _ => d.Cancel());
                else
                    w.Target(TargetKind.DialogButton, button, null, null, _ => d.Answer(button));
            }
        }

        static void RenderDialog(Writer w, PhoneDialog d)
        {
            w.Line("---- dialog ----");
            if (!string.IsNullOrEmpty(d.Title)) w.Line(d.Title);
            if (!string.IsNullOrEmpty(d.Message)) w.Line(d.Message);
            switch (d.Kind)
            {
                case DialogKind.Alert:
                    w.Target(TargetKind.DialogButton, d.OkText ?? "OK", null, null, _ => d.Answer(d.OkText));
                    break;
                case DialogKind.Confirm:
                    w.Target(TargetKind.DialogButton, d.OkText, null, null, _ => d.Answer(d.OkText));
                    w.Target(TargetKind.DialogButton, d.CancelText, null, null, _ => d.Answer(d.CancelText));
                    break;
                case DialogKind.ActionSheet:
                    foreach (string o in d.Options.Concat(new[] { d.DestructiveText, d.CancelText }).Where(o => !string.IsNullOrEmpty(o)))
                    {
                        string option = o;
                        w.Target(TargetKind.DialogButton, option, null, null, _ => d.Answer(option));
                    }
                    break;
                default:
                    string hint = d.Kind == DialogKind.DatePrompt ? $"date yyyy-MM-dd{(d.SelectedDate is DateTime sd ? ", now " + sd.ToString("yyyy-MM-dd") : "")}"
                        : d.Kind == DialogKind.TimePrompt ? $"time HH:mm{(d.SelectedTime is TimeSpan st ? ", now " + st.ToString(@"hh\:mm") : "")}"
                        : d.Placeholder ?? "text";
                    w.Target(TargetKind.DialogInput, $"answer ({hint}: {d.OkText})", null, null, text => d.Answer(text));
                    w.Target(TargetKind.DialogButton, d.CancelText, null, null, _ => d.Cancel());
                    break;
            }
        }

        /// <summary>The texts shown inside a view (labels, buttons, entries), joined.</summary>
        static string Texts(Element e)
        {
            var texts = new List<string>();
            void Walk(Element x)
            {
                if (x is VisualElement ve && !ve.IsVisible) return;
                switch (x)
                {
                    case Label l:
                        string t = l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
                        if (!string.IsNullOrWhiteSpace(t)) texts.Add(Clean(t));
                        return;
                    case Button b:
                        texts.Add(ButtonLabel(b.Text, b.AutomationId));
                        return;
                }
                foreach (Element c in ((IElementController)x).LogicalChildren.ToList())
                    Walk(c);
            }
            Walk(e);
            return string.Join(" | ", texts);
        }

        /// <summary>A button's text; an icon-font glyph is shown by the button's automation id.</summary>
        static string ButtonLabel(string text, string automationId)
        {
            if (string.IsNullOrEmpty(text) || text.All(c => c >= '\uE000' && c <= '\uF8FF' || char.IsWhiteSpace(c)))
                return automationId ?? "icon";
            return Clean(text);
        }

        static string Clean(string text) =>
            new string(text.Where(c => !(c >= '\uE000' && c <= '\uF8FF')).ToArray()).Replace("\r", "").Replace('\n', ' ').Trim();

        /// <summary>
        /// A password is shown as one asterisk per character, so its length can be read. Android's
        /// password fields draw a bullet dot for each character instead of an asterisk.
        /// </summary>
        static string Masked(string text, bool password) => password ? new string('*', text?.Length ?? 0) : text ?? "";

        /// <summary>A user types into a field: it gets focus (and the keyboard), then its text.</summary>
        static void Type(InputView input, string text)
        {
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            if (Android.App.Application.Context is Context context && Xamarin.Essentials.Platform.CurrentActivity is Activity a)
                ((InputMethodManager)context.GetSystemService(Context.InputMethodService)).ShowSoftInput(a.Window.DecorView, ShowFlags.Implicit);
            ((IElementController)input).SetValueFromRenderer(InputView.TextProperty, text);
        }

        static void Pick(Picker picker, string text)
        {
            int index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, text, StringComparison.OrdinalIgnoreCase)));
            if (index < 0)
                throw new ArgumentException($"\"{text}\" is not one of the options.");
            picker.SelectedIndex = index;
        }

        class Writer
        {
            readonly StringBuilder sb = new StringBuilder();
            readonly ScreenShot shot;

            public Writer(ScreenShot shot) { this.shot = shot; }

            public ScreenShot Shot => shot;

            protected Writer(Writer inner) { sb = inner.sb; shot = inner.shot; Interactive = inner.Interactive; depthOwner = inner; }

            readonly Writer depthOwner;
            int depth;

            public int Depth
            {
                get => depthOwner?.Depth ?? depth;
                set { if (depthOwner != null) depthOwner.Depth = value; else depth = value; }
            }

            public bool Interactive { get; set; } = true;

            public virtual void Line(string text) => sb.Append(new string(' ', Depth * 2)).AppendLine(text);

            public virtual void Text(string text) => Line(text);

            public void Target(TargetKind kind, string label, string automationId, Element element, Action<string> act,
                bool enabled = true, string value = null)
            {
                string shown = kind.ToString().ToLowerInvariant();
                string suffix = (value != null ? ": " + value : "") + (enabled ? "" : "  (disabled)");
                if (!Interactive)
                {
                    Line($"    {shown} \"{label}\"{suffix}");
                    return;
                }
                if (!enabled)
                    act = _ => throw new InvalidOperationException($"\"{label}\" is disabled: nothing happens");
                var t = new Target { Number = shot.Targets.Count + 1, Kind = kind, Label = label, AutomationId = automationId, Element = element, Act = act };
                shot.Targets.Add(t);
                Line($"[{t.Number}] {shown} \"{label}\"{suffix}");
            }

            public override string ToString() => sb.ToString();

            /// <summary>Inside a tile or list item, whose texts are already shown: only the targets are written.</summary>
            public class OnlyTargets : Writer
            {
                public OnlyTargets(Writer inner) : base(inner) { }

                public override void Text(string text) { }
            }
        }
    }
}
