// Stand-in for Acr.UserDialogs: the phone's native dialogs are not to be had here.
//
// The app side calls UserDialogs.Instance (IUserDialogs) as with the real package. Every dialog it
// opens is put on the phone's screen, and the awaiting Task completes when the phone answers it.
// The phone side (the console host, or a test) uses:
//   UserDialogs.OpenDialogs      the dialogs open now, oldest first (a snapshot list of PhoneDialog)
//   UserDialogs.Changed          raised after a dialog opens or closes, a loading indicator shows or
//                                hides, or a toast shows
//   PhoneDialog: Kind, Title, Message, OkText, CancelText, DestructiveText, Options (action sheet),
//                Placeholder, InputType, MinimumDate, MaximumDate, SelectedDate, SelectedTime,
//                Use24HourClock
//   PhoneDialog.Answer(text)     Alert: closes it (any text). Confirm: true for OkText, false for
//                                CancelText. ActionSheet: chooses the option (or the cancel/destructive
//                                button) with that text. Prompt: types text and presses OK.
//                                DatePrompt / TimePrompt: picks the date / time given as text and
//                                presses OK. A text that is no button or option of the dialog
//                                throws ArgumentException and leaves the dialog open.
//   PhoneDialog.Cancel()         the back button: Alert closes, Confirm gives false, ActionSheet gives
//                                CancelText, prompts give Ok == false.
//   UserDialogs.LoadingTitles    titles of the loading indicators shown now (IsLoadingVisible)
//   UserDialogs.Toasts           every toast shown (each is also written to the console)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;

namespace Acr.UserDialogs
{
    public enum DialogKind { Alert, Confirm, ActionSheet, Prompt, DatePrompt, TimePrompt }

    public enum InputType { Default, Password, Number, NumericPassword }

    public class DatePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public DateTime? MinimumDate { get; set; }
        public DateTime? MaximumDate { get; set; }
        public DateTime? SelectedDate { get; set; }
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate) { Ok = ok; SelectedDate = selectedDate; }
        public bool Ok { get; }
        public DateTime SelectedDate { get; }
    }

    public class TimePromptConfig
    {
        public string Title { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public bool? Use24HourClock { get; set; }
        public TimeSpan? SelectedTime { get; set; }
    }

    public class TimePromptResult
    {
        public TimePromptResult(bool ok, TimeSpan selectedTime) { Ok = ok; SelectedTime = selectedTime; }
        public bool Ok { get; }
        public TimeSpan SelectedTime { get; }
    }

    public class PromptConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public string Placeholder { get; set; }
        public InputType InputType { get; set; }
    }

    public class PromptResult
    {
        public PromptResult(bool ok, string text) { Ok = ok; Text = text; }
        public bool Ok { get; }
        public string Text { get; }
        public string Value => Text;
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; }
        bool IsShowing { get; }
    }

    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null);
        Task<TimePromptResult> TimePromptAsync(TimePromptConfig config, CancellationToken? cancelToken = null);
        Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null);
        IProgressDialog Loading(string title = null);
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
    }

    /// <summary>One dialog on the phone's screen, waiting for an answer.</summary>
    public class PhoneDialog
    {
        private readonly Func<string, object> answer;
        private readonly Func<object> cancel;
        private readonly TaskCompletionSource<object> completion =
            new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal PhoneDialog(DialogKind kind, Func<string, object> answer, Func<object> cancel)
        {
            Kind = kind;
            this.answer = answer;
            this.cancel = cancel;
        }

        public DialogKind Kind { get; }
        public string Title { get; internal set; }
        public string Message { get; internal set; }
        public string OkText { get; internal set; }
        public string CancelText { get; internal set; }
        public string DestructiveText { get; internal set; }
        public IReadOnlyList<string> Options { get; internal set; } = Array.Empty<string>();
        public string Placeholder { get; internal set; }
        public InputType InputType { get; internal set; }
        public DateTime? MinimumDate { get; internal set; }
        public DateTime? MaximumDate { get; internal set; }
        public DateTime? SelectedDate { get; internal set; }
        public TimeSpan? SelectedTime { get; internal set; }
        public bool Use24HourClock { get; internal set; }

        internal Task<object> Result => completion.Task;

        public void Answer(string text) => Close(answer(text));

        public void Cancel() => Close(cancel());

        private void Close(object result)
        {
            UserDialogs.Remove(this);
            completion.TrySetResult(result);
        }
    }

    public static class UserDialogs
    {
        private static readonly object gate = new object();
        private static readonly List<PhoneDialog> openDialogs = new List<PhoneDialog>();
        private static readonly List<string> loadingTitles = new List<string>();
        private static readonly List<string> toasts = new List<string>();

        public static IUserDialogs Instance { get; set; } = new PhoneUserDialogs();

        /// <summary>The activity the dialogs are shown over (Android head).</summary>
        public static Func<Activity> TopActivityFactory { get; private set; }

        /// <summary>
        /// Only stores the factory, and no dialog in this stub reads it. Acr.UserDialogs shows its
        /// Android dialogs over the activity this factory returns.
        /// </summary>
        public static void Init(Func<Activity> topActivityFactory)
        {
            TopActivityFactory = topActivityFactory;
        }

        public static event EventHandler Changed;

        public static IReadOnlyList<PhoneDialog> OpenDialogs { get { lock (gate) return openDialogs.ToList(); } }

        public static IReadOnlyList<string> LoadingTitles { get { lock (gate) return loadingTitles.ToList(); } }

        public static bool IsLoadingVisible { get { lock (gate) return loadingTitles.Count > 0; } }

        public static IReadOnlyList<string> Toasts { get { lock (gate) return toasts.ToList(); } }

        internal static Task<object> Show(PhoneDialog dialog)
        {
            lock (gate) openDialogs.Add(dialog);
            OnChanged();
            return dialog.Result;
        }

        internal static void Remove(PhoneDialog dialog)
        {
            bool removed;
            lock (gate) removed = openDialogs.Remove(dialog);
            if (!removed) throw new InvalidOperationException("The dialog is not open.");
            OnChanged();
        }

        internal static void SetLoading(string title, bool visible)
        {
            lock (gate)
            {
                if (visible) loadingTitles.Add(title ?? string.Empty);
                else loadingTitles.Remove(title ?? string.Empty);
            }
            OnChanged();
        }

        internal static void AddToast(string text)
        {
            lock (gate) toasts.Add(text);
            Console.WriteLine("[toast] " + text);
            OnChanged();
        }

        private static void OnChanged() => Changed?.Invoke(null, EventArgs.Empty);
    }

    internal class PhoneUserDialogs : IUserDialogs
    {
        private sealed class ProgressDialog : IProgressDialog
        {
            public ProgressDialog(string title)
            {
                Title = title;
                IsShowing = true;
                UserDialogs.SetLoading(title, true);
            }

            public string Title { get; }
            public bool IsShowing { get; private set; }

            public void Dispose()
            {
                if (!IsShowing) return;
                IsShowing = false;
                UserDialogs.SetLoading(Title, false);
            }
        }

        /// <summary>
        /// No method in this stub reads cancelToken, so cancelling it leaves the dialog open and
        /// the task pending. In Acr.UserDialogs a cancelled token dismisses the dialog.
        /// </summary>
        public async Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            var dialog = new PhoneDialog(DialogKind.Alert, _ => null, () => null)
            {
                Title = title, Message = message, OkText = okText ?? "Ok"
            };
            await UserDialogs.Show(dialog);
        }

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            okText ??= "Ok";
            cancelText ??= "Cancel";
            var dialog = new PhoneDialog(DialogKind.Confirm,
                text => text == okText || (text == cancelText ? false : throw new ArgumentException($"No button '{text}'.")),
                () => false)
            {
                Title = title, Message = message, OkText = okText, CancelText = cancelText
            };
            return (bool)await UserDialogs.Show(dialog);
        }

        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var choices = (buttons ?? Array.Empty<string>()).Concat(new[] { cancel, destructive }).Where(c => c != null).ToList();
            var dialog = new PhoneDialog(DialogKind.ActionSheet,
                text => choices.Contains(text) ? text : throw new ArgumentException($"No option '{text}'."),
                () => cancel)
            {
                Title = title, CancelText = cancel, DestructiveText = destructive, Options = buttons ?? Array.Empty<string>()
            };
            return (string)await UserDialogs.Show(dialog);
        }

        public async Task<DatePromptResult> DatePromptAsync(DatePromptConfig config, CancellationToken? cancelToken = null)
        {
            var selected = config.SelectedDate ?? DateTime.Today;
            // Answer accepts any parsable date, even one outside MinimumDate and MaximumDate,
            // which this stub only exposes. The Acr.UserDialogs date picker applies them as limits
            // on the choice.
            var dialog = new PhoneDialog(DialogKind.DatePrompt,
                text => new DatePromptResult(true, string.IsNullOrEmpty(text) ? selected : DateTime.Parse(text, CultureInfo.InvariantCulture)),
                () => new DatePromptResult(false, selected))
            {
                Title = config.Title, OkText = config.OkText, CancelText = config.CancelText,
                MinimumDate = config.MinimumDate, MaximumDate = config.MaximumDate, SelectedDate = config.SelectedDate
            };
            return (DatePromptResult)await UserDialogs.Show(dialog);
        }

        public async Task<TimePromptResult> TimePromptAsync(TimePromptConfig config, CancellationToken? cancelToken = null)
        {
            var selected = config.SelectedTime ?? DateTime.Now.TimeOfDay;
            var dialog = new PhoneDialog(DialogKind.TimePrompt,
                text => new TimePromptResult(true, string.IsNullOrEmpty(text) ? selected : TimeSpan.Parse(text, CultureInfo.InvariantCulture)),
                () => new TimePromptResult(false, selected))
            {
                Title = config.Title, OkText = config.OkText, CancelText = config.CancelText,
                SelectedTime = config.SelectedTime, Use24HourClock = config.Use24HourClock ?? false
            };
            return (TimePromptResult)await UserDialogs.Show(dialog);
        }

        public async Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null)
        {
            var dialog = new PhoneDialog(DialogKind.Prompt,
                text => new PromptResult(true, text ?? string.Empty),
                () => new PromptResult(false, string.Empty))
            {
                Title = config.Title, Message = config.Message, OkText = config.OkText, CancelText = config.CancelText,
                Placeholder = config.Placeholder, InputType = config.InputType
            };
            return (PromptResult)await UserDialogs.Show(dialog);
        }

        public IProgressDialog Loading(string title = null) => new ProgressDialog(title);

        /// <summary>
        /// dismissTimer is ignored and the returned object's Dispose does nothing. In
        /// Acr.UserDialogs the toast closes when the timer runs out, and disposing the returned
        /// object dismisses it early.
        /// </summary>
        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            UserDialogs.AddToast(title);
            return new ShownToast();
        }

        private sealed class ShownToast : IDisposable { public void Dispose() { } }
    }
}
