/*
 * Writes formatted log messages through NLog and maps the library's own levels onto NLog levels.
 * Initialize must run before any log call. It loads an NLog.config embedded in the platform
 * assembly, installs it as NLog's process-wide configuration and creates the logger field, which
 * stays null until then. Each public method passes its fixed level to the private Log, which
 * formats the text with the injected ILogFormatter and hands it to NLog.
 */
using System;
using NLog.Config;
using Lorvavan.Mobile.Bcl.Xamarin.PlatformServices;
using System.Reflection;
using System.IO;
using System.Xml;
using ILogger = Lorvavan.Mobile.Bcl.Logging.ILogger;

namespace Lorvavan.Mobile.Bcl.Logging
{
    public class FileLogWriter : ILogWriter
    {
        readonly ILogFormatter logFormatter;
        readonly IAssemblyRetriever assemblyRetriever;
        /// <summary>
        /// Assigned only by Initialize.
        /// </summary>
        NLog.Logger logger;

        public FileLogWriter(ILogFormatter lf, IAssemblyRetriever ar)
        {
            logFormatter = lf;
            assemblyRetriever = ar;
        }

        /// <summary>
        /// Warning maps to NLog's Warn. A value outside the six cases throws NotSupportedException.
        /// </summary>
        NLog.LogLevel ToNlogLevel(LorvavanLogLevel lorvavanLogLevel)
        {
            switch (lorvavanLogLevel)
            {
                case LorvavanLogLevel.Trace:
                    return NLog.LogLevel.Trace;
                case LorvavanLogLevel.Debug:
                    return NLog.LogLevel.Debug;
                case LorvavanLogLevel.Info:
                    return NLog.LogLevel.Info;
                case LorvavanLogLevel.Warning:
                    return NLog.LogLevel.Warn;
                case LorvavanLogLevel.Error:
                    return NLog.LogLevel.Error;
                case LorvavanLogLevel.Fatal:
                    return NLog.LogLevel.Fatal;
                default:
                    throw new NotSupportedException(string.Format("Unhandled log level: {0}", lorvavanLogLevel));
            }
        }

        void Log(LorvavanLogLevel lorvavanLogLevel, LogMessage logMessage)
        {
            string formattedMessage = logFormatter.FormatMessage(logMessage);
            var level = ToNlogLevel(lorvavanLogLevel);
            // Throws NullReferenceException if Initialize has not run yet, because logger is still
            // null.
            logger.Log(level, formattedMessage);
        }

        public void Initialize()
        {
            Assembly nloggingAssembly = assemblyRetriever.GetPlatformAssembly();
            string assemblyName = nloggingAssembly.GetName().Name;
            // The resource is looked up as the assembly name plus ".NLog.config"; for example, an
            // assembly named MyApp needs a resource called MyApp.NLog.config.
            string nLogConfigFileName = assemblyName + ".NLog.config";
            // GetManifestResourceStream returns null when no such resource exists, and
            // XmlReader.Create then throws.
            Stream stream = nloggingAssembly.GetManifestResourceStream(nLogConfigFileName);
            XmlReader reader = XmlReader.Create(stream);
            var loggingConfiguration = new XmlLoggingConfiguration(reader, null);
            // Replaces NLog's global configuration, so it affects every NLog logger in the
            // process, not only this one.
            NLog.LogManager.Configuration = loggingConfiguration;

            // GetCurrentClassLogger names the logger after the calling class, FileLogWriter.
            logger = NLog.LogManager.GetCurrentClassLogger();
        }

        public void LogTrace(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Trace, logMessage);
        }

        public void LogDebug(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Debug, logMessage);
        }

        public void LogInfo(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Info, logMessage);
        }

        public void LogWarning(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Warning, logMessage);
        }

        public void LogError(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Error, logMessage);
        }

        public void LogFatal(LogMessage logMessage)
        {
            Log(LorvavanLogLevel.Fatal, logMessage);
        }
    }
}
