/*
 * Creates sample Domain records with a fresh GUID, a name carrying the seed, and a type that
 * cycles through four strings by seed modulo 4, so seeds 4 and 8 both get "Domain Type 0". Its
 * names use "Domain {seed}", unlike DomainAndClientInfoFactory's "DomainName {seed}".
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class DomainFactory
    {
        public static Domain GetDomain(int seed)
        {
            var domain = new Domain
                         {
                             DomainName = $"Domain {seed}",
                             GlobalIdentification = Guid.NewGuid(),
                             DomainType = $"Domain Type {seed % 4}"
                         };

            return domain;
        }

        public static IEnumerable<Domain> GetDomains(int count)
        {
            for (int i = 0; i < count; i++)
                yield return GetDomain(i + 1);
        }
    }
}
