/*
 * One earning line of a pay statement, with amount, default rate, units, pay type number and
 * Intext, compared field by field as a value.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Earning
    {
        public decimal Amount { get; set; }
        public decimal DefRate { get; set; }
        public Guid GlobalIdentification { get; set; }
        public string Intext { get; set; }
        public string PayTypeNo { get; set; }
        public decimal Units { get; set; }

        public override bool Equals(object obj)
        {
            // The three decimal fields compare numerically, so 8 and 8.00 units are equal; the
            // string fields need exact, case-sensitive matches. Amount is stored, not derived from
            // DefRate and Units, and each is compared on its own.
            return obj is Earning earning &&
                   Amount == earning.Amount &&
                   DefRate == earning.DefRate &&
                   GlobalIdentification.Equals(earning.GlobalIdentification) &&
                   Intext == earning.Intext &&
                   PayTypeNo == earning.PayTypeNo &&
                   Units == earning.Units;
        }

        /// <summary>
        /// Decimal hash codes agree for numerically equal values, keeping this hash consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -369177090;
            hashCode = hashCode * -1521134295 + Amount.GetHashCode();
            hashCode = hashCode * -1521134295 + DefRate.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Intext);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PayTypeNo);
            hashCode = hashCode * -1521134295 + Units.GetHashCode();
            return hashCode;
        }
    }
}
