/*
 * Holds an authentication token's global id and optional expiration date, with equality over both
 * fields; Equals and GetHashCode read the same two values, so equal tokens also hash alike.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class AuthenticationToken
    {
        public Guid AuthenticationTokenGlobalId { get; set; }
        public DateTime? ExpirationDate { get; set; }

        public override bool Equals(object obj)
        {
            // Two tokens match only when the ids match and the expiration dates are either both
            // null or hold the same instant.
            if (obj is AuthenticationToken token &&
                AuthenticationTokenGlobalId.Equals(token.AuthenticationTokenGlobalId) &&
                EqualityComparer<DateTime?>.Default.Equals(ExpirationDate, token.ExpirationDate))
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            var hashCode = -786636384;
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(AuthenticationTokenGlobalId);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(ExpirationDate);
            return hashCode;
        }
    }
}
