namespace Lorvavan.Mobile.Bcl.Diagnostics
{
    public class BuildConfigurationDetector : IBuildConfigurationDetector
    {

#if PROD
        public bool IsProductionBuildConfig => true;
#else
        public bool IsProductionBuildConfig => false; 
#endif

#if HOTFIX
        public bool IsHotfixBuildConfig => true;
#else
        public bool IsHotfixBuildConfig => false; 
#endif

#if BETA
        public bool IsBetaBuildConfig => true;
#else
        public bool IsBetaBuildConfig => false; 
#endif

#if ALPHA
        public bool IsAlphaBuildConfig => true;
#else
        public bool IsAlphaBuildConfig => false; 
#endif

#if DEBUG
        public bool IsDebugBuildConfig => true;
#else
        public bool IsDebugBuildConfig => false; 
#endif

#if UITEST
        public bool IsUiTestBuildConfig => true;
#else
        public bool IsUiTestBuildConfig => false;
#endif

        public BuildConfiguration GetBuildConfiguration()
        {
            if (IsUiTestBuildConfig)
                return BuildConfiguration.UiTest;

            if (IsDebugBuildConfig) 
                return BuildConfiguration.Debug;

            if (IsAlphaBuildConfig) 
                return BuildConfiguration.Alpha;

            if (IsBetaBuildConfig) 
                return BuildConfiguration.Beta;

            if (IsHotfixBuildConfig) 
                return BuildConfiguration.Hotfix;

            if (IsProductionBuildConfig) 
                return BuildConfiguration.Production;

            return BuildConfiguration.Unknown;
        }
    }
}
