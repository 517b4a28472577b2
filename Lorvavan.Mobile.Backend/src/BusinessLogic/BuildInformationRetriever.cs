/*
 * Builds a BuildInformation snapshot by asking the app information retriever for the version,
 * build and package name strings, in that order, and copying them into a fresh object. Nothing is
 * cached, so every GetBuildInformation call queries the retriever again and returns a new
 * instance. The strings are passed through without checks, so null or empty values reach the
 * caller unchanged.
 */
using System;

using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.App;
using Lorvavan.Mobile.Models.Mobile;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public class BuildInformationRetriever : IBuildInformationRetriever
    {
        readonly IAppInformationRetriever appInformationRetriever;
        readonly ILogger                  logger;


        public BuildInformationRetriever(IAppInformationRetriever air,
                                         ILogger                  l)
        {
            this.appInformationRetriever = air;
            this.logger                  = l;
        }


        public BuildInformation GetBuildInformation()
        {
            logger.LogEmptyTrace();

            String version     = appInformationRetriever.GetVersionString();
            String buildNumber = appInformationRetriever.GetBuildString();
            String packageName = appInformationRetriever.GetPackageName();

            BuildInformation buildInformation = new BuildInformation()
            {
                BuildNumber = buildNumber,
                PackageName = packageName,
                Version     = version
            };
            return buildInformation;
        }
    }
}
