/*
 * Turns a push payload dictionary into a LorvavanNotification. Map reads the title, body, message
 * count, model type and model GUID under the NotificationPayloadComponents keys, then parses the
 * GUID string. It resolves a page key from the model type through a fixed table, with a fallback
 * page. The parsed GUID becomes the navigation parameter, so the chosen page receives the
 * identifier of the item the notification is about.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Api.Transport.Responses;
using Lorvavan.Mobile.Bcl.Extensions;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.DataAccessLayer.Api;
using Lorvavan.Mobile.DataAccessLayer.Preferences;
using Lorvavan.Mobile.Ess.BusinessLogic;

namespace Lorvavan.Mobile.Ess.Notifications
{
    /// <summary>
    /// Builds a LorvavanNotification from the raw push data, choosing the destination page from the
    /// model type.
    /// </summary>
    public class LorvavanNotificationMapper : ILorvavanNotificationMapper
    {

        #region Constants
        /// <summary>
        /// Model types that open a specific page; both entries lead to the shift offer details
        /// page.
        /// </summary>
        private readonly Dictionary<string, string> NOTIFICATION_NAVIGATION_DESTINATIONS = new Dictionary<string, string>()
        {
            {"VW_API_SELF_MyShiftPost", "MyShiftOfferDetailsViewModel"},
            {"VW_API_ScheduleOccurrenceData_PostingOffer", "MyShiftOfferDetailsViewModel"}
        };

        private const string DEFAULT_NOTIFICATION_DESTINATION = "MyNotificationsIndexViewModel";
        #endregion

        private TResult GetValueFromDictionary<TResult>(IDictionary<string, object> data, string key)
        {
            return data.GetValueOrDefault<string, object, TResult>(key);
        }

        /// <summary>
        /// A null or empty model type and any type missing from the table both resolve to the
        /// notifications index page. For example, VW_API_SELF_MyShiftPost gives
        /// MyShiftOfferDetailsViewModel, while an unlisted type gives
        /// MyNotificationsIndexViewModel.
        /// </summary>
        private string MapModelToPageKey(string modelType)
        {
            if(String.IsNullOrEmpty(modelType))
            {
                return DEFAULT_NOTIFICATION_DESTINATION;
            }

            string result = this.NOTIFICATION_NAVIGATION_DESTINATIONS.TryGetValue(modelType, out string pageKey) ?
                           pageKey :
                           DEFAULT_NOTIFICATION_DESTINATION;

            return result;

        }

        #region Public Functions
        public LorvavanNotification Map(IDictionary<string, object> notificationPayload)
        {
            string title = this.GetValueFromDictionary<string>(notificationPayload, NotificationPayloadComponents.TITLE_KEY);

            string body = this.GetValueFromDictionary<string>(notificationPayload, NotificationPayloadComponents.BODY_KEY);

            int messageCount = this.GetValueFromDictionary<int>(notificationPayload, NotificationPayloadComponents.MESSAGE_COUNT_KEY);

            string modelType = this.GetValueFromDictionary<string>(notificationPayload, NotificationPayloadComponents.MODEL_TYPE_KEY);

            string messageGuidString = this.GetValueFromDictionary<string>(notificationPayload, NotificationPayloadComponents.MODEL_GUID_KEY);
            // The parsed value, not the raw string, is handed on as the navigation parameter.
            var messageGuid = messageGuidString.SafeParseNullable();

            var pageKey = this.MapModelToPageKey(modelType);

            return new LorvavanNotification(title, body, messageCount, pageKey, messageGuid);
        }
        #endregion
    }
}
