/*
 * Describes a build: date, branch and commit are read from DeploymentInformation on every access,
 * while build number, package name and version are set by the caller.
 */
using System;
using Lorvavan.Mobile.AppMetadata;

namespace Lorvavan.Mobile.Models.Mobile
{
	public class BuildInformation
	{
		public DateTime BuildDate => DeploymentInformation.BuildTimestamp;
		public string BranchName => DeploymentInformation.BranchName;
		public string BuildNumber { get; set; }
		public string CommitHash => DeploymentInformation.CommitHash;
		public string PackageName { get; set; }
		public string Version { get; set; }
	}
}
