/*
 * Creates sample Deduction records whose amount grows linearly with the seed, each with a new
 * GUID. GetDeductions yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class DeductionFactory
    {
        public static Deduction GetDeduction(int seed)
        {
            var deduction = new Deduction
                             {
                                 Amount = seed * 123.45M,
                                 DeductionNo = seed % 4 == 0
                                                   ? $"Deduction {seed} with a sample super-duper extremely long name with a guid of {Guid.NewGuid()}"
                                                   : $"Deduction {seed}",
                                 GlobalIdentification = Guid.NewGuid()
                             };


            return deduction;
        }

        public static IEnumerable<Deduction> GetDeductions(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetDeduction(i + 1);
        }
    }
}
