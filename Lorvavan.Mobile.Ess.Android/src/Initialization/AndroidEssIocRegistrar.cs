/*
 * Registers Android implementations of the shared platform service interfaces with the IoC
 * container, every one as a singleton. The log writer is registered through a factory rather than
 * a type. When that factory runs, it reads the build configuration and the formatter from the
 * container. It returns an Android log writer for debug builds, or an initialized file log writer
 * otherwise.
 */
using Lorvavan.Mobile.Bcl.Android.Logging;
using Lorvavan.Mobile.Bcl.Android.IO;
using Lorvavan.Mobile.Bcl.Android.PlatformServices;
using Lorvavan.Mobile.Bcl.Diagnostics;
using Lorvavan.Mobile.Bcl.Ioc;
using Lorvavan.Mobile.Bcl.IO;
using Lorvavan.Mobile.Bcl.Logging;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using Lorvavan.Mobile.Ess.Android.PlatformServices;

namespace Lorvavan.Mobile.Ess.Android.Initialization
{
    public static class AndroidEssIocRegistrar
    {
        public static void RegisterPlatformServices()
        {
            IocAdapter.SafeRegister<IFolderRetriever, AndroidFolderRetriever>(RegistrationScope.Singleton);
            IocAdapter.SafeRegister<IFileHelper, FileHelper>(RegistrationScope.Singleton);
            IocAdapter.SafeRegister<IKeyboardDismisser, AndroidKeyboardDismisser>(RegistrationScope.Singleton);
            // This factory resolves IBuildConfigurationDetector and ILogFormatter, which this
            // method does not register. Both must already be in the container when ILogWriter is
            // first requested, or the factory cannot build a writer.
            IocAdapter.SafeRegister<ILogWriter>(() =>
            {
                IBuildConfigurationDetector buildConfigurationDetector = IocAdapter.Get<IBuildConfigurationDetector>();
                ILogFormatter logFormatter = IocAdapter.Get<ILogFormatter>();

                if (buildConfigurationDetector.IsDebugBuildConfig)
                {
                    //console을 사용하는 릴리스된 앱은 디바이스 로그에서 보이지 않습니다.
                    return new AndroidLogWriter(logFormatter);
                }

                var appAssemblyRetriever = new AndroidAppAssemblyRetriever();

                // Initialize is called inside the factory, before the writer is returned, so
                // callers receive a file writer that has already run its setup.
                var fileLogWriter = new FileLogWriter(logFormatter, appAssemblyRetriever);
                fileLogWriter.Initialize();

                return fileLogWriter;
            }, RegistrationScope.Singleton);
            IocAdapter.SafeRegister<IOperatingSystemVersionRetriever, AndroidOperatingSystemVersionRetriever>(RegistrationScope.Singleton);
            IocAdapter.SafeRegister<IProcessKiller, ProcessKiller>(RegistrationScope.Singleton);
            IocAdapter.SafeRegister<ISimulatorDetector, AndroidSimulatorDetector>(RegistrationScope.Singleton);
            IocAdapter.SafeRegister<IStatusBarColorChanger, AndroidStatusBarColorChanger>(RegistrationScope.Singleton);
        }
    }
}
