/*
 * Builds placeholder taxes with amount seed times 123.45, the description "Tax {seed}" and a new
 * random id. GetTaxes lazily yields seeds 1 through count, so a count of 2 gives amounts 123.45
 * and 246.90.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class TaxFactory
    {
        public static Tax GetTax(int seed)
        {
            var tax = new Tax
            {
                Amount = seed * 123.45m,
                GlobalIdentification = Guid.NewGuid(),
                TaxDescription = $"Tax {seed}"
            };

            return tax;
        }

        public static IEnumerable<Tax> GetTaxes(int count)
        {
            for (var i = 0; i < count; i++)
            {
                yield return GetTax(i + 1);
            }
        }
    }
}
