// Stand-in for Xamarin.Forms.Platform.Android's PopupManager (no phone here): shows what pages ask for with
// DisplayAlert, DisplayActionSheet and DisplayPromptAsync as dialogs of the activity that shows the page, and
// tracks Page.IsBusy. Android draws an AlertDialog; here the dialog waits in OpenDialogs until the phone's user
// (the console host, or a test) answers it with Answer(text) or backs out of it with Cancel().
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public enum FormsDialogKind { Alert, ActionSheet, Prompt }

    /// <summary>One dialog on the screen.</summary>
    public class FormsDialog
    {
        readonly Action<string> answer;
        readonly Action cancel;

        internal FormsDialog(FormsDialogKind kind, string title, string message, IEnumerable<string> buttons,
            Action<string> answer, Action cancel)
        {
            Kind = kind;
            Title = title;
            Message = message;
            Buttons = buttons.Where(b => !string.IsNullOrEmpty(b)).ToList();
            this.answer = answer;
            this.cancel = cancel;
        }

        public FormsDialogKind Kind { get; }
        public string Title { get; }
        public string Message { get; }

        /// <summary>The buttons (alert, action sheet: the options, then destruction and cancel; prompt: OK, Cancel).</summary>
        public IReadOnlyList<string> Buttons { get; }

        /// <summary>Alert and action sheet: presses the button with this text. Prompt: types the text and presses OK.</summary>
        public void Answer(string text)
        {
            if (Kind != FormsDialogKind.Prompt && !Buttons.Contains(text))
                throw new ArgumentException($"The dialog has no button \"{text}\".");
            PopupManager.Close(this);
            answer(text);
        }

        /// <summary>Back: the dialog closes without a choice.</summary>
        public void Cancel()
        {
            PopupManager.Close(this);
            cancel();
        }
    }

    public static class PopupManager
    {
        static readonly List<FormsDialog> open = new List<FormsDialog>();
        static readonly Dictionary<FormsAppCompatActivity, int> busyCounts = new Dictionary<FormsAppCompatActivity, int>();
        static readonly object subscriber = new object();
        static readonly List<FormsAppCompatActivity> activities = new List<FormsAppCompatActivity>();

        /// <summary>The dialogs open now, oldest first.</summary>
        public static IReadOnlyList<FormsDialog> OpenDialogs { get { lock (open) return open.ToList(); } }

        /// <summary>Raised after a dialog opens or closes.</summary>
        public static event Action Changed;

        /// <summary>True while a page of the activity is busy (Page.IsBusy).</summary>
        public static bool IsBusy(FormsAppCompatActivity activity) => busyCounts.TryGetValue(activity, out int n) && n > 0;

        internal static void Subscribe(FormsAppCompatActivity activity)
        {
            if (activities.Count == 0)
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, OnAlert);
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, OnActionSheet);
                MessagingCenter.Subscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName, OnPrompt);
                MessagingCenter.Subscribe<Page, bool>(subscriber, Page.BusySetSignalName, OnBusySet);
            }
            activities.Add(activity);
        }

        internal static void Unsubscribe(FormsAppCompatActivity activity)
        {
            activities.Remove(activity);
            busyCounts.Remove(activity);
            if (activities.Count > 0)
                return;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(subscriber, Page.PromptSignalName);
            MessagingCenter.Unsubscribe<Page, bool>(subscriber, Page.BusySetSignalName);
        }

        internal static void ResetBusyCount(FormsAppCompatActivity activity) => busyCounts[activity] = 0;

        internal static void Close(FormsDialog dialog)
        {
            lock (open)
                if (!open.Remove(dialog))
                    throw new InvalidOperationException("The dialog is not open.");
            Changed?.Invoke();
        }

        static void Show(FormsDialog dialog)
        {
            lock (open) open.Add(dialog);
            Changed?.Invoke();
        }

        /// <summary>The activity whose application holds the page (a page shows in the activity of its application).</summary>
        static FormsAppCompatActivity ActivityOf(Page page)
        {
            Element root = page;
            while (root.Parent != null)
                root = root.Parent;
            return activities.LastOrDefault(a => a.FormsApplication == root);
        }

        static void OnAlert(Page sender, AlertArguments arguments)
        {
            if (ActivityOf(sender) == null)
                return;
            Show(new FormsDialog(FormsDialogKind.Alert, arguments.Title, arguments.Message,
                new[] { arguments.Accept, arguments.Cancel },
                text => arguments.SetResult(arguments.Accept != null && text == arguments.Accept),
                () => arguments.SetResult(false)));
        }

        static void OnActionSheet(Page sender, ActionSheetArguments arguments)
        {
            if (ActivityOf(sender) == null)
                return;
            Show(new FormsDialog(FormsDialogKind.ActionSheet, arguments.Title, null,
                arguments.Buttons.Concat(new[] { arguments.Destruction, arguments.Cancel }),
                text => arguments.SetResult(text),
                () => arguments.SetResult(null)));
        }

        static void OnPrompt(Page sender, PromptArguments arguments)
        {
            if (ActivityOf(sender) == null)
                return;
            Show(new FormsDialog(FormsDialogKind.Prompt, arguments.Title, arguments.Message,
                new[] { arguments.Accept, arguments.Cancel },
                text => arguments.SetResult(text),
                () => arguments.SetResult(null)));
        }

        static void OnBusySet(Page sender, bool enabled)
        {
            FormsAppCompatActivity activity = ActivityOf(sender);
            if (activity == null)
                return;
            busyCounts.TryGetValue(activity, out int n);
            busyCounts[activity] = Math.Max(0, n + (enabled ? 1 : -1));
        }
    }
}
