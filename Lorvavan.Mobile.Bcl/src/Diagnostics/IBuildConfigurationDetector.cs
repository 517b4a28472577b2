/*
 * Reports the active build configuration both as one BuildConfiguration value and as a flag for
 * each named configuration. There is no flag for Unknown, so that case shows only through
 * GetBuildConfiguration.
 */
namespace Lorvavan.Mobile.Bcl.Diagnostics
{
    public interface IBuildConfigurationDetector
    {
        bool IsProductionBuildConfig { get; }

        bool IsHotfixBuildConfig { get; }

        bool IsBetaBuildConfig { get; }

        bool IsAlphaBuildConfig { get; }

        bool IsDebugBuildConfig { get; }

        bool IsUiTestBuildConfig { get; }

        BuildConfiguration GetBuildConfiguration();
    }
}
