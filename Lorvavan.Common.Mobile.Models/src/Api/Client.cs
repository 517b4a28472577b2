/*
 * Carries a client's names, description, global id and single sign-on flag, with equality and
 * hashing over all five properties, so two instances with the same data behave as one key in
 * hashed collections.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Client
    {
        public string CorporateName { get; set; }
        public string Description { get; set; }
        public Guid GlobalIdentification { get; set; }
        public bool IsSsoClient { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            // Strings compare with ordinal, case-sensitive ==, so names differing only in case
            // make two clients unequal; a null string equals only null.
            return obj is Client client &&
                   CorporateName == client.CorporateName &&
                   Description == client.Description &&
                   GlobalIdentification.Equals(client.GlobalIdentification) &&
                   IsSsoClient == client.IsSsoClient &&
                   Name == client.Name;
        }

        /// <summary>
        /// Each field folds into the running hash by multiply-then-add, so field order matters and
        /// the int arithmetic wraps on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -566344666;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CorporateName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Description);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(IsSsoClient);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
            return hashCode;
        }
    }
}
