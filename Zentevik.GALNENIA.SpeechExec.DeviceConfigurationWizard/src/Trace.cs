/*
 * Provides level-checked logging for this assembly through a logger named after the assembly. The
 * static constructor creates the logger and builds a startup banner with the entry assembly name,
 * version, OS and DPI scaling. The first logging call that writes, except LogWarning, writes that
 * banner once, guarded by StartupTimeLogFlag, ahead of its own message. When the module logger is
 * missing or error logging is off, the error methods fall back to Logger.LogError, while the other
 * methods drop the message.
 */
namespace Zentevik.GALNENIA.SpeechExec
{
    using System;
    using System.Reflection;
    using System.Diagnostics.CodeAnalysis;

    using Internal.Logging;
    using System.Diagnostics;
    using Internal.SELogging;
    using Internal.ExceptionManagement;

    [ExcludeFromCodeCoverage]
    internal class Trace
    {
        /// <summary>
        /// Every method tests this for null before use, so a null from GetLogger silently turns
        /// logging off.
        /// </summary>
        private static Zentevik.GALNENIA.SpeechExec.Internal.Logging.ILog ModuleLogger;

        /// <summary>
        /// Stays an empty string when there is no entry assembly or reading its details throws.
        /// </summary>
        private static string m_sStartupInfo;

        static Trace()
        {
            ModuleLogger = null;
            m_sStartupInfo = "";
            ModuleLogger = Logger.GetLogger(typeof(Trace).Assembly.GetName().Name);
            // Any exception while reading assembly or DPI details is swallowed, so the banner
            // stays empty instead of failing type initialisation.
            try
            {
                var assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                {
                    var an = assembly.GetName();
                    m_sStartupInfo = "\n*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n" +
                                     "Entry assembly: "    + an.Name + "\n" +
                                     "File version  : "    + an.Version.ToString() + "\n" +
                                     "OS            : "    + System.Environment.OSVersion.ToString() + "\n" +
                                     "DPI scaling   : "    + (int)(Internal.DpiHelper.GetScaleFactor(false) * 100) + "%\n" +
                                     "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }
            }
            catch
            {
                //Swallow any reflection related exceptions.
            }
        }

        internal static void Log(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsInfoEnabled)
            {
                innerLogStartupInfo();
                innerLogInfo(message);
            }
        }

        /// <summary>
        /// The flag is set before the write, so the banner is attempted at most once even if
        /// writing it fails. It is written at Fatal level.
        /// </summary>
        private static void innerLogStartupInfo()
        {
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }
            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;
            if (ModuleLogger != null)
            {
                ModuleLogger.Fatal(m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null)
            {
                ModuleLogger.Info(message);
            }
        }

        internal static void LogUsage(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsUsageLogEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.UsageLog(message);
            }
        }

        internal static bool IsLogEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other writers, this method never emits the startup banner and has no
        /// fallback.
        /// </summary>
        internal static void LogWarning(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsWarnEnabled)
            {
                ModuleLogger.Warn(message);
            }
        }

        /// <summary>
        /// The fallback passes only the message to Logger.LogError, so the exception details are
        /// written only through the module logger.
        /// </summary>
        internal static void LogError(string message, Exception exception)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
                ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
            }
            else
            {
                Logger.LogError(message);
            }
        }

        internal static void LogError(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
            {
                Logger.LogError(message);
            }
        }

        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled)
            {
                return false;
            }
            return true;
        }

        internal static void LogError(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Formatting errors are swallowed, so an argumentFormat that does not match args produces
        /// no entry.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    ModuleLogger.Debug(ClassName + "." + functionName + "(" + string.Format(argumentFormat, args) + ")");
                }
                catch
                {
                }
            }
        }

        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        /// <summary>
        /// LogReturn("A", "B", "{0}", 5) writes "A.B (5)". A null format writes "A.B " with nothing
        /// after it. A format that fails leaves argList null, and the line is still written.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat = null, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                try
                {
                    string argList = null;
                    try
                    {
                        argList = argumentFormat == null ? "" : string.Format("(" + argumentFormat + ")", args);
                    }
                    catch { }
                    ModuleLogger.Debug(string.Format("{0}.{1} {2}", ClassName, functionName, argList));
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// With no arguments, the text is written as is, so braces inside it cannot make
        /// string.Format throw.
        /// </summary>
        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                if (args.Length > 0)
                {
                    ModuleLogger.Debug(string.Format(format, args));
                }
                else
                {
                    ModuleLogger.Debug(format);
                }
            }
        }

        internal static void LogDebug(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsDebugEnabled)
            {
                innerLogStartupInfo();
                ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }


        /// <summary>
        /// Hands the exception straight to ExceptionManager.Publish, with no level check and no
        /// banner.
        /// </summary>
        internal static void PublishException(Exception exception)
        {
            ExceptionManager.Publish(exception);
        }

    }
}
