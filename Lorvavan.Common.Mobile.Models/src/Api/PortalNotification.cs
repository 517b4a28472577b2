/*
 * A portal message for the user, with its sender, text, importance and read flags, and its
 * received and optional expiration dates; equality and hashing cover all seven properties.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class PortalNotification
    {
        public DateTime? ExpirationDate { get; set; }
        public bool IsImportant { get; set; }
        public bool IsRead { get; set; }
        public string Message { get; set; }
        public Guid NotificationGlobalId { get; set; }
        public string Sender { get; set; }
        public DateTime ReceivedDate { get; set; }

        public override bool Equals(object obj)
        {
            // IsRead takes part in equality, so the same notification compares unequal and hashes
            // differently before and after it is marked read. ExpirationDate matches when both
            // values are null.
            return obj is PortalNotification notification &&
                   EqualityComparer<DateTime?>.Default.Equals(ExpirationDate, notification.ExpirationDate) &&
                   IsImportant == notification.IsImportant &&
                   IsRead == notification.IsRead &&
                   Message == notification.Message &&
                   NotificationGlobalId.Equals(notification.NotificationGlobalId) &&
                   Sender == notification.Sender &&
                   ReceivedDate == notification.ReceivedDate;
        }

        /// <summary>
        /// A null ExpirationDate or Message adds 0; ReceivedDate is a required DateTime and always
        /// adds its own hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 405911392;
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(ExpirationDate);
            hashCode = hashCode * -1521134295 + IsImportant.GetHashCode();
            hashCode = hashCode * -1521134295 + IsRead.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Message);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(NotificationGlobalId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Sender);
            hashCode = hashCode * -1521134295 + ReceivedDate.GetHashCode();
            return hashCode;
        }
    }
}
