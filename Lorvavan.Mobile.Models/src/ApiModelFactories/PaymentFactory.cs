/*
 * Builds placeholder payments whose amount is seed times 123.45, so seed 3 gives 370.35, and whose
 * account number is a random GUID string.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class PaymentFactory
    {
        public static Payment GetPayment(int seed)
        {
            var payment = new Payment
            {
                AccountNumber = Guid.NewGuid().ToString(),
                AccountType = $"AccountType{seed}",
                ActualMethod = $"Method{seed}",
                Amount = seed * 123.45m,
                GlobalIdentification = Guid.NewGuid(),
            };

            return payment;
        }

        /// <summary>
        /// Builds nothing until enumerated, yields seeds 1 through count, and yields none for a
        /// count of zero or less.
        /// </summary>
        public static IEnumerable<Payment> GetPayments(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetPayment(i + 1);
            }
        }
    }
}
