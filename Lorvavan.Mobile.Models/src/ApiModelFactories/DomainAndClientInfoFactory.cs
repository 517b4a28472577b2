/*
 * Generates sample DomainAndClientInfo records and matching bare domain-name strings; both use
 * "DomainName {seed}", so GetDomainName(n) equals the DomainName of GetDomainAndClientInfo(n).
 * ClientId is the seed itself, while ClientGlobalId is a new random GUID. The two collection
 * methods both start at seed 1, so their items line up by position.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class DomainAndClientInfoFactory
    {
        public static DomainAndClientInfo GetDomainAndClientInfo(int seed)
        {
            var domainAndClientInfo = new DomainAndClientInfo
                                      {
                                          ClientDescription = $"ClientDescription {seed}",
                                          ClientGlobalId    = Guid.NewGuid(),
                                          ClientId          = seed,
                                          ClientName        = $"ClientName {seed}",
                                          DomainName        = $"DomainName {seed}"
                                      };

            return domainAndClientInfo;
        }

        public static IEnumerable<DomainAndClientInfo> GetDomainAndClientInfos(int count)
        {
            for (int i = 0; i < count; i++)
                yield return GetDomainAndClientInfo(i + 1);
        }

        public static string GetDomainName(int seed)
        {
            return $"DomainName {seed}";
        }

        public static IEnumerable<string> GetDomainNames(int count)
        {
            for (int i = 0; i < count; i++)
                yield return GetDomainName(i + 1);
        }
    }
}
