/*
 * Holds one tax line, a decimal Amount, an identifying Guid and a description, with value equality
 * over all three; Equals and GetHashCode use the same fields, so equal taxes hash alike.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Tax
    {
        public decimal Amount { get; set; }
        public Guid GlobalIdentification { get; set; }
        public string TaxDescription { get; set; }

        public override bool Equals(object obj)
        {
            var tax = obj as Tax;
            return tax != null &&
                   Amount == tax.Amount &&
                   GlobalIdentification.Equals(tax.GlobalIdentification) &&
                   TaxDescription == tax.TaxDescription;
        }

        public override int GetHashCode()
        {
            var hashCode = -672973483;
            // Decimal equality and hashing ignore trailing zeros, so Amounts of 1.0m and 1.00m
            // compare equal and give the same hash.
            hashCode = hashCode * -1521134295 + Amount.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TaxDescription);
            return hashCode;
        }
    }
}
