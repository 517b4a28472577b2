/*
 * Declares a holder that is given the purchased module names and answers, by name, whether a
 * module is among them.
 */
using System.Collections.Generic;

namespace Lorvavan.Mobile.DataAccessLayer.Retrievers
{
    public interface IPurchasedModulesRetriever
    {
        void SetPurchasedModules(IEnumerable<string> purchasedModuleNames);

        bool CheckHasPurchasedModule(string purchasedModuleName);
    }
}
