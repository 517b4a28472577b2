/*
 * Builds sample Earning records where Amount and DefRate scale with the seed and Units stays at
 * 345.67 for every seed. GetEarnings yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class EarningFactory
    {
        public static Earning GetEarning(int seed)
        {
            var earning = new Earning
                          {
                              Amount = seed * 123.45M,
                              DefRate = seed * 234.56M,
                              GlobalIdentification = Guid.NewGuid(),
                              Intext = $"Intext {seed}",
                              PayTypeNo = $"Pay Type {seed}",
                              Units = 345.67M
                          };


            return earning;
        }

        public static IEnumerable<Earning> GetEarnings(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetEarning(i + 1);
        }
    }
}
