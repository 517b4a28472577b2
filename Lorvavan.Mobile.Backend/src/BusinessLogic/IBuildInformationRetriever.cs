/*
 * Contract for obtaining a BuildInformation object through one parameterless method.
 */
using Lorvavan.Mobile.Models.Mobile;


namespace Lorvavan.Mobile.Backend.BusinessLogic
{
    public interface IBuildInformationRetriever
    {
        BuildInformation GetBuildInformation();
    }
}
