/*
 * Pairs the user returned by a log-on with its outcome code; equality requires both to match.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class LogOnResult
    {
        public User User { get; set; }
        public LogOnMessage Message { get; set; }

        public override bool Equals(object obj)
        {
            // The default comparer treats two null users as equal and otherwise defers to User's
            // own Equals.
            return obj is LogOnResult result &&
                   EqualityComparer<User>.Default.Equals(User, result.User) &&
                   Message == result.Message;
        }

        public override int GetHashCode()
        {
            var hashCode = 289719398;
            hashCode = hashCode * -1521134295 + EqualityComparer<User>.Default.GetHashCode(User);
            hashCode = hashCode * -1521134295 + Message.GetHashCode();
            return hashCode;
        }
    }
}
