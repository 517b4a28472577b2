/*
 * Describes one domain and client pairing with value equality. Two instances are equal when all
 * five properties match. The hash combines the same five values, so equal objects hash alike and
 * instances can serve as dictionary keys or be de-duplicated. The properties have public setters,
 * so changing one after the object is in a hash-based collection breaks lookups for it.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Mobile.Models.Api
{
    public class DomainAndClientInfo
    {
        #region Properties

        #region Json Serialized

        public string ClientDescription { get; set; }
        public Guid ClientGlobalId { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string DomainName { get; set; }

        #endregion // Json Serialized

        #endregion // Properties

        public override bool Equals(object obj)
        {
            return obj is DomainAndClientInfo info
                && ClientDescription == info.ClientDescription
                && ClientGlobalId == info.ClientGlobalId
                && ClientId == info.ClientId
                && ClientName == info.ClientName
                && DomainName == info.DomainName;
        }

        public override int GetHashCode()
        {
            // Uses a fixed seed and multiplier, and each step multiplies and then adds the next
            // field's hash. Int overflow wraps in the default unchecked context.
            // EqualityComparer's default comparer gives 0 for a null string, so null names do not
            // throw.
            var hashCode = -1684679378;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ClientDescription);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(ClientGlobalId);
            hashCode = hashCode * -1521134295 + ClientId.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ClientName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DomainName);
            return hashCode;
        }
    }
}
