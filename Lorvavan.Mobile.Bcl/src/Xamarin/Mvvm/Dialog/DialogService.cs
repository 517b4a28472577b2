/*
 * Puts the app's dialogs behind one service. Alerts, confirmations, action sheets, date, time and
 * text prompts, loading overlays and toasts all go to the Acr.UserDialogs singleton. Popups are
 * looked up by key in an injected map of view types, built by the view instantiator and shown on
 * the main page's navigation from the UI thread. The overloads chain down to one full method per
 * dialog kind, filling omitted arguments with null or false, and prompt captions stay at the
 * library's defaults unless given. Each awaitable dialog with a callback calls it with the result
 * before returning that result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Ui;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Dialog
{
    /// <summary>
    /// Dialogs through Acr.UserDialogs; popups are the views mapped to their view model keys,
    /// created by the view instantiator and shown over the main page.
    /// </summary>
    public class DialogService : IDialogService
    {
        private readonly IDictionary<string, Type> viewModelToViewDictionary;
        private readonly IViewInstantiator viewInstantiator;

        public DialogService(IDictionary<string, Type> viewModelToViewDictionary, IViewInstantiator viewInstantiator)
        {
            this.viewModelToViewDictionary = viewModelToViewDictionary;
            this.viewInstantiator = viewInstantiator;
        }

        /// <summary>
        /// Read afresh on every call rather than cached, so a UserDialogs instance set after this
        /// service was built is still used.
        /// </summary>
        private static IUserDialogs Dialogs => UserDialogs.Instance;

        /// <summary>
        /// Lets callers check that the Acr.UserDialogs singleton is set before calling the dialog
        /// methods, which use it without a check.
        /// </summary>
        public bool IsInitialized => UserDialogs.Instance != null;

        public Task ShowLoading(Task longRunningTask) => ShowLoading(null, longRunningTask);

        /// <summary>
        /// The task is already running when it arrives, so the overlay only covers the time spent
        /// awaiting whatever remains of it.
        /// </summary>
        public Task ShowLoading(string title, Task longRunningTask) => ShowLoading(title, () => longRunningTask);

        public async Task ShowLoading(string title, Func<Task> taskRetriever)
        {
            // Disposing the handle closes the overlay, so it goes away even when the awaited task
            // throws; the exception then reaches the caller.
            using (Dialogs.Loading(title))
            {
                // The retriever is called after the overlay is shown, so work it starts runs under
                // the overlay from the start.
                await taskRetriever();
            }
        }

        public Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback = null)
        {
            // A null error passes a null message instead of throwing.
            return ShowMessage(error?.Message, title, buttonText, afterHideCallback);
        }

        public async Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback = null)
        {
            await Dialogs.AlertAsync(message, title, buttonText);
            // Runs only once the alert is dismissed, and not at all if AlertAsync throws.
            afterHideCallback?.Invoke();
        }

        public async Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText,
            Action<bool> afterHideCallback = null)
        {
            var isConfirmed = await Dialogs.ConfirmAsync(message, title, buttonConfirmText, buttonCancelText);
            // The callback receives the same value the task returns: true for the confirm button,
            // false for cancel.
            afterHideCallback?.Invoke(isConfirmed);
            return isConfirmed;
        }

        public void ShowPopup(string popupKey) => ShowPopup(popupKey, null);

        public void ShowPopup(string popupKey, object popupParameter)
        {
            // An unknown key throws here on the calling thread, before anything is queued for the
            // UI thread.
            if (!viewModelToViewDictionary.TryGetValue(popupKey, out var popupType))
                throw new ArgumentException($"No popup is registered under the key {popupKey}.", nameof(popupKey));

            // Callers may be on another thread (the shake detector's); views are made and shown on
            // the UI thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Queued for later, so errors from creating or showing the view do not reach
                // ShowPopup's caller, and the popup appears after ShowPopup has returned.
                var popup = viewInstantiator.InitializeView<Popup>(popupType, popupParameter);
                // Uses whatever page is Application.Current.MainPage when the queued work runs,
                // not when ShowPopup was called.
                Application.Current.MainPage.Navigation.ShowPopup(popup);
            });
        }

        /// <summary>
        /// Shown for the library's default duration.
        /// </summary>
        public void ShowToast(string text) => Dialogs.Toast(text);

        /// <summary>
        /// Short, medium and long toasts differ only in the duration handed to ShowTimedToast.
        /// </summary>
        public void ShowShortTimedToast(string text) => ShowTimedToast(text, TimeSpan.FromSeconds(2));

        public void ShowMediumTimedToast(string text) => ShowTimedToast(text, TimeSpan.FromSeconds(3.5));

        public void ShowLongTimedToast(string text) => ShowTimedToast(text, TimeSpan.FromSeconds(5));

        public void ShowTimedToast(string text, TimeSpan visibilityDuration) => Dialogs.Toast(text, visibilityDuration);

        /// <summary>
        /// With cancel and destructive texts both null, the sheet offers only the given buttons.
        /// </summary>
        public Task<string> ShowActionSheet(string title, Action<string> afterHideCallback, params string[] buttons)
            => ShowActionSheet(title, null, null, afterHideCallback, buttons);

        public Task<string> ShowActionSheet(string title, string buttonCancelText, Action<string> afterHideCallback, params string[] buttons)
            => ShowActionSheet(title, buttonCancelText, null, afterHideCallback, buttons);

        public async Task<string> ShowActionSheet(string title, string buttonCancelText, string buttonDestructionText,
            Action<string> afterHideCallback, params string[] buttons)
        {
            // The null fills the optional cancellation token that precedes the button list, so the
            // sheet cannot be closed from code. The result is the chosen button's text.
            var chosenButton = await Dialogs.ActionSheetAsync(title, buttonCancelText, buttonDestructionText, null, buttons);
            afterHideCallback?.Invoke(chosenButton);
            return chosenButton;
        }

        public Task<DateTime?> ShowDatePrompt() => ShowDatePrompt(null);

        public Task<DateTime?> ShowDatePrompt(string title) => ShowDatePrompt(title, null);

        public Task<DateTime?> ShowDatePrompt(string title, string okText) => ShowDatePrompt(title, okText, null);

        public Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText)
            => ShowDatePrompt(title, okText, cancelText, null);

        public Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText, DateTime? minimumDate)
            => ShowDatePrompt(title, okText, cancelText, minimumDate, null);

        public Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText, DateTime? minimumDate,
            DateTime? maximumDate)
            => ShowDatePrompt(title, okText, cancelText, minimumDate, maximumDate, null);

        public Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText, DateTime? minimumDate,
            DateTime? maximumDate, DateTime? preselectedDate)
            => ShowDatePrompt(title, okText, cancelText, minimumDate, maximumDate, preselectedDate, null);

        public async Task<DateTime?> ShowDatePrompt(string title, string okText, string cancelText, DateTime? minimumDate,
            DateTime? maximumDate, DateTime? preselectedDate, Action<DateTime?> afterSelectionCallback)
        {
            // Null limits and a null preselection are passed on unchanged, leaving their handling
            // to the library.
            var config = new DatePromptConfig
            {
                Title = title,
                MinimumDate = minimumDate,
                MaximumDate = maximumDate,
                SelectedDate = preselectedDate
            };
            // Null texts skip the assignment, so the config keeps its own captions instead of
            // being given null.
            if (okText != null) config.OkText = okText;
            if (cancelText != null) config.CancelText = cancelText;

            var result = await Dialogs.DatePromptAsync(config);
            // Cancelling yields null whatever date the picker showed; only an Ok result carries
            // SelectedDate.
            DateTime? selectedDate = result.Ok ? result.SelectedDate : null;
            afterSelectionCallback?.Invoke(selectedDate);
            return selectedDate;
        }

        /// <summary>
        /// Unlike the date prompt, every time-prompt overload needs at least a title.
        /// </summary>
        public Task<TimeSpan?> ShowTimePrompt(string title) => ShowTimePrompt(title, null);

        public Task<TimeSpan?> ShowTimePrompt(string title, string okText) => ShowTimePrompt(title, okText, null);

        public Task<TimeSpan?> ShowTimePrompt(string title, string okText, string cancelText)
            => ShowTimePrompt(title, okText, cancelText, false);

        public Task<TimeSpan?> ShowTimePrompt(string title, string okText, string cancelText, bool useMilitaryTime)
            => ShowTimePrompt(title, okText, cancelText, useMilitaryTime, null);

        public Task<TimeSpan?> ShowTimePrompt(string title, string okText, string cancelText, bool useMilitaryTime,
            TimeSpan? preselectedTime)
            => ShowTimePrompt(title, okText, cancelText, useMilitaryTime, preselectedTime, null);

        public async Task<TimeSpan?> ShowTimePrompt(string title, string okText, string cancelText, bool useMilitaryTime,
            TimeSpan? preselectedTime, Action<TimeSpan?> afterSelectionCallback)
        {
            var config = new TimePromptConfig
            {
                Title = title,
                Use24HourClock = useMilitaryTime,
                SelectedTime = preselectedTime
            };
            // Same rule as the date prompt: only non-null captions replace the config's defaults.
            if (okText != null) config.OkText = okText;
            if (cancelText != null) config.CancelText = cancelText;

            var result = await Dialogs.TimePromptAsync(config);
            // Cancelling yields null; the callback gets the same value the task returns.
            TimeSpan? selectedTime = result.Ok ? result.SelectedTime : null;
            afterSelectionCallback?.Invoke(selectedTime);
            return selectedTime;
        }

        /// <summary>
        /// Shared by the text, password, numeric and numeric PIN prompts, which differ only in the
        /// InputType passed. Unlike the other dialogs, these take no after-selection callback.
        /// </summary>
        private async Task<string> ShowPrompt(InputType inputType, string message, string title, string buttonConfirmText,
            string buttonCancelText, string placeholderText)
        {
            var config = new PromptConfig
            {
                Message = message,
                Title = title,
                Placeholder = placeholderText,
                InputType = inputType
            };
            if (buttonConfirmText != null) config.OkText = buttonConfirmText;
            if (buttonCancelText != null) config.CancelText = buttonCancelText;

            var result = await Dialogs.PromptAsync(config);
            // A cancelled prompt returns null regardless of what was typed; a confirmed one
            // returns the entered text.
            return result.Ok ? result.Text : null;
        }

        public Task<string> ShowTextPrompt(string message) => ShowTextPrompt(message, null);

        public Task<string> ShowTextPrompt(string message, string title) => ShowTextPrompt(message, title, null);

        public Task<string> ShowTextPrompt(string message, string title, string buttonConfirmText)
            => ShowTextPrompt(message, title, buttonConfirmText, null);

        public Task<string> ShowTextPrompt(string message, string title, string buttonConfirmText, string buttonCancelText)
            => ShowTextPrompt(message, title, buttonConfirmText, buttonCancelText, null);

        /// <summary>
        /// Unmasked entry with the default keyboard.
        /// </summary>
        public Task<string> ShowTextPrompt(string message, string title, string buttonConfirmText, string buttonCancelText,
            string placeholderText)
            => ShowPrompt(InputType.Default, message, title, buttonConfirmText, buttonCancelText, placeholderText);

        public Task<string> ShowPasswordPrompt(string message) => ShowPasswordPrompt(message, null);

        public Task<string> ShowPasswordPrompt(string message, string title) => ShowPasswordPrompt(message, title, null);

        public Task<string> ShowPasswordPrompt(string message, string title, string buttonConfirmText)
            => ShowPasswordPrompt(message, title, buttonConfirmText, null);

        public Task<string> ShowPasswordPrompt(string message, string title, string buttonConfirmText, string buttonCancelText)
            => ShowPasswordPrompt(message, title, buttonConfirmText, buttonCancelText, null);

        /// <summary>
        /// Masks the typed characters.
        /// </summary>
        public Task<string> ShowPasswordPrompt(string message, string title, string buttonConfirmText, string buttonCancelText,
            string placeholderText)
            => ShowPrompt(InputType.Password, message, title, buttonConfirmText, buttonCancelText, placeholderText);

        public Task<string> ShowNumericPrompt(string message) => ShowNumericPrompt(message, null);

        public Task<string> ShowNumericPrompt(string message, string title) => ShowNumericPrompt(message, title, null);

        public Task<string> ShowNumericPrompt(string message, string title, string buttonConfirmText)
            => ShowNumericPrompt(message, title, buttonConfirmText, null);

        public Task<string> ShowNumericPrompt(string message, string title, string buttonConfirmText, string buttonCancelText)
            => ShowNumericPrompt(message, title, buttonConfirmText, buttonCancelText, null);

        /// <summary>
        /// Offers a numeric keyboard, but the result is still a string, left to the caller to
        /// parse.
        /// </summary>
        public Task<string> ShowNumericPrompt(string message, string title, string buttonConfirmText, string buttonCancelText,
            string placeholderText)
            => ShowPrompt(InputType.Number, message, title, buttonConfirmText, buttonCancelText, placeholderText);

        public Task<string> ShowNumericPinPrompt(string message) => ShowNumericPinPrompt(message, null);

        public Task<string> ShowNumericPinPrompt(string message, string title) => ShowNumericPinPrompt(message, title, null);

        public Task<string> ShowNumericPinPrompt(string message, string title, string buttonConfirmText)
            => ShowNumericPinPrompt(message, title, buttonConfirmText, null);

        public Task<string> ShowNumericPinPrompt(string message, string title, string buttonConfirmText, string buttonCancelText)
            => ShowNumericPinPrompt(message, title, buttonConfirmText, buttonCancelText, null);

        /// <summary>
        /// Masked numeric entry; the PIN comes back as a string, so leading zeros survive.
        /// </summary>
        public Task<string> ShowNumericPinPrompt(string message, string title, string buttonConfirmText, string buttonCancelText,
            string placeholderText)
            => ShowPrompt(InputType.NumericPassword, message, title, buttonConfirmText, buttonCancelText, placeholderText);
    }
}
