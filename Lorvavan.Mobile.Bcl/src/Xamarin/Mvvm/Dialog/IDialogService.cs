/*
 * Contract for UI dialogs: a loading indicator around async work, error and message alerts, keyed
 * popups, toasts, action sheets, and date, time, text, password, numeric and PIN prompts. Most
 * families are overload chains in which each step appends one trailing parameter. Results come
 * back through awaited tasks, and the optional callbacks are typed to match them.
 */
using System;
using System.Threading.Tasks;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog
{
    public interface IDialogService
    {
        /// <summary>
        /// Read-only here, and the interface gives no way to set it, so becoming initialized is
        /// left to the implementation.
        /// </summary>
        bool IsInitialized { get; }

        Task ShowLoading(Task longRunningTask);
        Task ShowLoading(string title, Task longRunningTask);
        /// <summary>
        /// Takes a Func&lt;Task&gt; rather than a Task, so the work is created only when the
        /// implementation invokes the delegate, unlike the other two overloads, whose task already
        /// exists when it is passed in.
        /// </summary>
        Task ShowLoading(string title, Func<Task> taskRetriever);

        /// <summary>
        /// afterHideCallback defaults to null, so callers may omit it; the Exception is passed
        /// whole rather than as text.
        /// </summary>
        Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback = null);

        Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback = null);
        /// <summary>
        /// Two-button form: the awaited result is a bool, and the optional callback also takes a
        /// bool, matching that result type.
        /// </summary>
        Task<bool> ShowMessage
        (
            string message,
            string title,
            string buttonConfirmText,
            string buttonCancelText,
            Action<bool> afterHideCallback = null
        );

        /// <summary>
        /// Popups are chosen by a string key; the next overload adds one untyped object parameter.
        /// </summary>
        void ShowPopup(string popupKey);
        void ShowPopup(string popupKey, object popupParameter);

        void ShowToast(string text);
        void ShowShortTimedToast(string text);
        void ShowMediumTimedToast(string text);
        void ShowLongTimedToast(string text);
        /// <summary>
        /// This is the only toast overload with a caller-chosen duration; the plain, short, medium
        /// and long variants take none, so their lengths come from the implementation.
        /// </summary>
        void ShowTimedToast(string text, TimeSpan visibilityDuration);

        /// <summary>
        /// buttons is a params array, so any number of labels may be listed, and with none it
        /// arrives as an empty array. The callback sits before it because params must come last.
        /// </summary>
        Task<string> ShowActionSheet(string title, Action<string> afterHideCallback, params string[] buttons);
        Task<string> ShowActionSheet(string title, string buttonCancelText, Action<string> afterHideCallback, params string[] buttons);
        Task<string> ShowActionSheet
        (
            string title,
            string buttonCancelText,
            string buttonDestructionText,
            Action<string> afterHideCallback,
            params string[] buttons
        );
        
        /// <summary>
        /// Seven overloads, each adding one trailing parameter: labels, then minimum, maximum and
        /// preselected dates, then a callback. Nullable types allow null for each date and for the
        /// result.
        /// </summary>
        Task<DateTime?> ShowDatePrompt();
        Task<DateTime?> ShowDatePrompt(string title);
        Task<DateTime?> ShowDatePrompt(string title, string okText);
        Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText);
        Task<DateTime?> ShowDatePrompt
        (
            string title,
            string okText,
            string cancelText,
            DateTime? minimumDate
        );
        Task<DateTime?> ShowDatePrompt
        (
            string title,
            string okText,
            string cancelText,
            DateTime? minimumDate,
            DateTime? maximumDate
        );
        Task<DateTime?> ShowDatePrompt
        (
            string title,
            string okText,
            string cancelText,
            DateTime? minimumDate,
            DateTime? maximumDate,
            DateTime? preselectedDate
        );
        Task<DateTime?> ShowDatePrompt
        (
            string title,
            string okText,
            string cancelText,
            DateTime? minimumDate,
            DateTime? maximumDate,
            DateTime? preselectedDate,
            Action<DateTime?> afterSelectionCallback
        );

        /// <summary>
        /// Unlike the date prompts, this family has no parameterless form; useMilitaryTime and a
        /// nullable preselected time come before the callback.
        /// </summary>
        Task<TimeSpan?> ShowTimePrompt(string title);
        Task<TimeSpan?> ShowTimePrompt(string title, string okText);
        Task<TimeSpan?> ShowTimePrompt(string title, string okText, string cancelText);
        Task<TimeSpan?> ShowTimePrompt
        (
            string title,
            string okText,
            string cancelText,
            bool useMilitaryTime
        );
        Task<TimeSpan?> ShowTimePrompt
        (
            string title,
            string okText,
            string cancelText,
            bool useMilitaryTime,
            TimeSpan? preselectedTime
        );
        Task<TimeSpan?> ShowTimePrompt
        (
            string title,
            string okText,
            string cancelText,
            bool useMilitaryTime,
            TimeSpan? preselectedTime,
            Action<TimeSpan?> afterSelectionCallback
        );

        /// <summary>
        /// The text, password, numeric and PIN prompts share one five-overload shape ending in
        /// placeholderText, and all return string, so numeric entries come back as text for the
        /// caller to parse.
        /// </summary>
        Task<string> ShowTextPrompt(string message);
        Task<string> ShowTextPrompt(string message, string title);
        Task<string> ShowTextPrompt(string message, string title, string buttonConfirmText);
        Task<string> ShowTextPrompt(string message, string title, string buttonConfirmText, string buttonCancelText);
        Task<string> ShowTextPrompt
        (
            string message,
            string title,
            string buttonConfirmText,
            string buttonCancelText,
            string placeholderText
        );

        Task<string> ShowPasswordPrompt(string message);
        Task<string> ShowPasswordPrompt(string message, string title);
        Task<string> ShowPasswordPrompt(string message, string title, string buttonConfirmText);
        Task<string> ShowPasswordPrompt(string message, string title, string buttonConfirmText, string buttonCancelText);
        Task<string> ShowPasswordPrompt
        (
            string message,
            string title,
            string buttonConfirmText,
            string buttonCancelText,
            string placeholderText
        );

        Task<string> ShowNumericPrompt(string message);
        Task<string> ShowNumericPrompt(string message, string title);
        Task<string> ShowNumericPrompt(string message, string title, string buttonConfirmText);
        Task<string> ShowNumericPrompt(string message, string title, string buttonConfirmText, string buttonCancelText);
        Task<string> ShowNumericPrompt
        (
            string message,
            string title,
            string buttonConfirmText,
            string buttonCancelText,
            string placeholderText
        );
        
        Task<string> ShowNumericPinPrompt(string message);
        Task<string> ShowNumericPinPrompt(string message, string title);
        Task<string> ShowNumericPinPrompt(string message, string title, string buttonConfirmText);
        Task<string> ShowNumericPinPrompt(string message, string title, string buttonConfirmText, string buttonCancelText);
        Task<string> ShowNumericPinPrompt
        (
            string message,
            string title,
            string buttonConfirmText,
            string buttonCancelText,
            string placeholderText
        );
    }
}
