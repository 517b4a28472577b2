/*
 * Produces sample Client records whose name, corporate name and description embed the seed, each
 * with a new GUID. GetClients lazily yields seeds 1 through count.
 */
using System;
using System.Collections.Generic;
using Lorvavan.Common.Mobile.Models.Api;

namespace Lorvavan.Mobile.Models.ApiModelFactories
{
    public static class ClientFactory
    {
        public static Client GetClient(int seed)
        {
            var client = new Client
                         {
                             CorporateName = $"CorpName {seed}",
                             Description   = $"Description {seed}",
                             GlobalIdentification = Guid.NewGuid(),
                             IsSsoClient = seed % 2 != 0,
                             Name        = $"Client {seed}"
                         };

            return client;
        }

        public static IEnumerable<Client> GetClients(int count)
        {
            for (var i = 0; i < count; i++)
                yield return GetClient(i + 1);
        }
    }
}
