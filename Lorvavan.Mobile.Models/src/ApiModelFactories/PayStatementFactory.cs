/*
 * Builds placeholder pay statements from a seed. Money and hour fields are the seed times fixed
 * multipliers. The nested deduction, earning, payment and tax lists each hold seed items built by
 * their own factories. GetPayStatements lazily yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class PayStatementFactory
    {
        public static PayStatement GetPayStatement(int seed)
        {
            // Every fourth seed has no check date. The pay period spans seven days either side of
            // now plus seed days, so seed 2 gives now minus 5 to now plus 9 days.
            var payStatements = new PayStatement
            {
                CheckDate = seed % 4 != 0 ? (DateTime?)DateTime.Now.AddDays(seed) : null,
                CheckNo = seed * 123.45m,
                Deductions = DeductionFactory.GetDeductions(seed).ToList(),
                DivisionName = $"Division {seed}",
                Earn = seed * 234.56m,
                Earnings = EarningFactory.GetEarnings(seed).ToList(),
                GlobalIdentification = Guid.NewGuid(),
                Method = $"Method {seed}",
                Net = seed * 345.67m,
                Payments = PaymentFactory.GetPayments(seed).ToList(),
                PeriodEnd = DateTime.Now.AddDays(seed + 7),
                PeriodStart = DateTime.Now.AddDays(seed - 7),
                Taxes = TaxFactory.GetTaxes(seed).ToList(),
                TotalHours = seed * 456.78m,
                VoucherNo = seed * 567.89m
            };

            return payStatements;
        }

        public static IEnumerable<PayStatement> GetPayStatements(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetPayStatement(i + 1);
            }
        }
    }
}
