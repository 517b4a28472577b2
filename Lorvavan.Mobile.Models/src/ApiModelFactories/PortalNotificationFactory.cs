/*
 * Builds placeholder portal notifications from a seed and lazily yields seeds 1 through count.
 * Every notification expires one day from now and gets a new random id.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class PortalNotificationFactory
    {
        public static PortalNotification GetPortalNotification(int seed)
        {
            // Modulo tests mix the flags. Seed 4 is important and unread, with the long message
            // and a null sender. Seed 6 is important and read, with a short message and a sender.
            var portalNotification = new PortalNotification
            {
                ExpirationDate = DateTime.Now.AddDays(1),
                IsImportant = seed % 2 == 0,
                IsRead = seed % 3 == 0,
                Message = seed % 4 == 0
                    ? "This is an example of a super duper extremely long message. I need to add some more text to make it an extremely long and annoying message. It's supercalifragilisticexpialidocious!"
                    : $"This is message {seed}",
                NotificationGlobalId = Guid.NewGuid(),
                ReceivedDate = DateTime.Now.AddMinutes(seed),
                Sender = seed % 4 == 0 ? null : $"Sender {seed}"
            };

            return portalNotification;
        }

        public static IEnumerable<PortalNotification> GetPortalNotifications(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetPortalNotification(i + 1);
            }
        }
    }
}
