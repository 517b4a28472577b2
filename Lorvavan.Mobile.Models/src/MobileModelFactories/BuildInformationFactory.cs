/*
 * Returns a BuildInformation with fixed sample build number, package name and version, while date,
 * branch and commit still come from DeploymentInformation.
 */
using Lorvavan.Mobile.Models.Mobile;

namespace Lorvavan.Mobile.Models.MobileModelFactories
{
	public static class BuildInformationFactory
	{
		public static BuildInformation GetBuildInformation()
		{
			return new BuildInformation
			{
				BuildNumber = "9012",
				PackageName = "com.lorvavan.mobile.sample",
				Version = "1234.56.78"
			};
		}
	}
}
