/*
 * One payment from a pay statement, with account type and number, actual method, amount and global
 * id, compared as a value over all five.
 */
using System;
using System.Collections.Generic;

namespace Lorvavan.Common.Mobile.Models.Api
{
    public class Payment
    {
        public string AccountType { get; set; }
        public string AccountNumber { get; set; }
        public string ActualMethod { get; set; }
        public Guid GlobalIdentification { get; set; }
        public decimal Amount { get; set; }

        public override bool Equals(object obj)
        {
            // Account fields compare as exact, case-sensitive strings, so the same account written
            // with different formatting or padding counts as a different payment; Amount compares
            // numerically.
            return obj is Payment payment &&
                   AccountType == payment.AccountType &&
                   AccountNumber == payment.AccountNumber &&
                   ActualMethod == payment.ActualMethod &&
                   GlobalIdentification.Equals(payment.GlobalIdentification) &&
                   Amount == payment.Amount;
        }

        /// <summary>
        /// Uses the same fields as Equals, so equal payments hash alike; null strings add 0.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1136852352;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AccountType);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(AccountNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ActualMethod);
            hashCode = hashCode * -1521134295 + EqualityComparer<Guid>.Default.GetHashCode(GlobalIdentification);
            hashCode = hashCode * -1521134295 + Amount.GetHashCode();
            return hashCode;
        }
    }
}
