/*
 * Holds the purchased module names in memory and answers membership checks against them. Each
 * SetPurchasedModules call replaces the whole set, turns a null list into an empty one and
 * collapses duplicates. Until it is first called, every check returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvavan.Mobile.DataAccessLayer.Retrievers
{
    public class PurchasedModulesRetriever : IPurchasedModulesRetriever
    {

        private HashSet<string>? purchasedModuleNames;

        public void SetPurchasedModules(IEnumerable<string> purchasedModuleNames)
        {
            purchasedModuleNames ??= Enumerable.Empty<string>();
            this.purchasedModuleNames = new HashSet<string>(purchasedModuleNames);
        }

        public bool CheckHasPurchasedModule(string purchasedModuleName)
        {
            if (!(purchasedModuleNames?.Any() ?? false))
                return false;

            bool hasPurchasedModule = purchasedModuleNames.Contains(purchasedModuleName);
            return hasPurchasedModule;
        }
    }
}
