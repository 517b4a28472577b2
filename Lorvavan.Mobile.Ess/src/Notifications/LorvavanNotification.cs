/*
 * Immutable message for a received push notification: title, body, message count and the page to
 * open. Properties are set only by the constructors, which all funnel into the four-argument one.
 */
using Lorvavan.Mobile.Bcl.Xamarin.Mvvm.Navigation;

namespace Lorvavan.Mobile.Ess.Notifications
{
    public class LorvavanNotification
    {
        #region Properties
        public string Title { get; private set; }
        public string Body { get; private set; }
        public NavigationRequest NavigationRequest { get; private set; }
        public int MessageCount { get; private set; }

        #endregion
        #region CTors

        /// <summary>
        /// Title-and-body form: message count 1 and a null NavigationRequest, so this notification
        /// carries no destination.
        /// </summary>
        public LorvavanNotification(string title, string body) : this(title, body, 1, null)
        {
        }
        public LorvavanNotification(string title, string body, int messageCount, string pageKey, object parameter) : this(title, body, messageCount, new NavigationRequest(pageKey, parameter))
        {
        }

        public LorvavanNotification(string title, string body, int messageCount, NavigationRequest navigationRequest)
        {
            this.Title = title;
            this.Body = body;
            this.MessageCount = messageCount;
            this.NavigationRequest = navigationRequest;
        }

        #endregion

    }
}
