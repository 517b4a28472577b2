/*
 * A domain's name, type and global id, treated as a value with equality and hashing over all three
 * fields.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Domain
    {
        public string DomainName { get; set; }
        public string DomainType { get; set; }
        public Guid GlobalIdentification { get; set; }

        public override bool Equals(object obj)
        {
            // DomainType is a plain string here, so equality is a case-sensitive text match and
            // not a check against a fixed set of kinds.
            return obj is Domain domain &&
                   DomainName == domain.DomainName &&
                   DomainType == domain.DomainType &&
                   GlobalIdentification.Equals(domain.GlobalIdentification);
        }

        public override int GetHashCode()
        {
            var hashCode = 1503463435;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DomainName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DomainType);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            return hashCode;
        }
    }
}
