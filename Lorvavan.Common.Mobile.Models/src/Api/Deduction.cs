/*
 * One pay statement deduction, made of an amount, a deduction number and a global id, compared as
 * a value over all three.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Deduction
    {
        public decimal Amount { get; set; }
        public string DeductionNo { get; set; }
        public Guid GlobalIdentification { get; set; }

        public override bool Equals(object obj)
        {
            // Amount uses decimal equality, which ignores trailing zeros, so 5.0 and 5.00 match;
            // decimal's hash agrees, keeping Equals and GetHashCode consistent.
            return obj is Deduction deduction &&
                   Amount == deduction.Amount &&
                   DeductionNo == deduction.DeductionNo &&
                   GlobalIdentification.Equals(deduction.GlobalIdentification);
        }

        public override int GetHashCode()
        {
            var hashCode = -1509803300;
            hashCode = hashCode * -1521134295 + Amount.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DeductionNo);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            return hashCode;
        }
    }
}
