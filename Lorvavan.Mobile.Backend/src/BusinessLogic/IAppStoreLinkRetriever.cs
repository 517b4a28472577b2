using System;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    /// <summary>
    /// Gives a link to the app's page in the store for the current platform.
    /// </summary>
    public interface IAppStoreLinkRetriever
    {
        /// <summary>
        /// Returns the URL for viewing the app in the relevant app store.
        /// </summary>
        String GetStoreLink();
    }
}
