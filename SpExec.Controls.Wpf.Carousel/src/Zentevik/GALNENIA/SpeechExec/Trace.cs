/*
 * Writes this assembly's trace output through one module logger, which the static constructor
 * looks up by the executing assembly's name. The constructor also prebuilds a startup banner
 * describing the entry assembly, the OS and the DPI scaling. The logging methods check that the
 * logger exists and that the relevant level (info, debug, warn, error or usage) is enabled before
 * formatting anything, so disabled levels cost little. Most of them first call
 * innerLogStartupInfo, which writes the banner once, guarded by the shared
 * StartupTimeLogFlag.AssemblyInfoHasBeenLogged flag, ahead of the first real message. The error
 * methods fall back to the static Logger.LogError when the module logger is missing or error
 * output is off.
 */
using System;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.SELogging;
using SE = Zentevik.GALNENIA.SpeechExec;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Simple class for writing Speex trace/logging.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Trace
    {
        /// <summary>
        /// The logger for this module
        /// </summary>
        private static SE.Internal.Logging.ILog ModuleLogger = null;

        /// <summary>
        /// Banner text built once in the static constructor and written later by
        /// innerLogStartupInfo; it keeps its initial value if building it fails.
        /// </summary>
        private static string m_sStartupInfo = "";

        /// <summary>
        /// Static constructor to initialize the SpeechExec loggers
        /// </summary>
        static Trace()
        {
            // Initialise module trace by getting the logger for this assembly.
            ModuleLogger = SE.Internal.Logging.Logger.GetLogger(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);

            // Any exception while gathering the banner details is swallowed, so static
            // initialization of Trace cannot fail and later log calls still work.
            try
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                // Assembly.GetEntryAssembly can return null, for example when the process was
                // started from unmanaged code; no banner is built then.
                if (entryAssembly != null)
                {
                    AssemblyName name = entryAssembly.GetName();

                    // The DPI line multiplies the scale factor by 100 and truncates it to an int,
                    // so a factor of 1.25 prints "125%" and 1.333 prints "133%".
                    m_sStartupInfo = Environment.NewLine +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-" + Environment.NewLine +
                        "Entry assembly: " + name.Name + Environment.NewLine +
                        "File version  : " + name.Version.ToString() +
                        string.Format("{0}OS            : {1}, {2}", Environment.NewLine, Environment.OSVersion, OSFriendlyNameHelper.FriendlyName) +
                        GetSensitiveInformation() +
                        string.Format("{0}DPI scaling   : {1}%", Environment.NewLine, (int)(DpiHelper.GetScaleFactor(false) * 100)) + Environment.NewLine +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-\n";
                }

            }
            catch
            {
            }
        }

        private static string GetSensitiveInformation()
        {
            return "";
        }

        /// <summary>
        /// Writes the message unchanged at info level, emitting the banner first if it has not been
        /// written yet.
        /// </summary>
        internal static void Log(string message)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsInfoEnabled == true)
                {
                    innerLogStartupInfo();
                    innerLogInfo(message);
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling member, so LogC("done") called from
        /// SetSelectedItem logs "SetSelectedItem - done".
        /// </summary>
        internal static void LogC(String message, [CallerMemberName] string functionName = "")
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsInfoEnabled == true)
                {
                    innerLogStartupInfo();
                    innerLogInfo(functionName + " - " + message);
                }
            }
        }

        /// <summary>
        /// The value is passed through string.Format, so a null value prints as empty text;
        /// returning 42 from Foo logs "Foo return value: 42".
        /// </summary>
        internal static void LogCWithReturnValuePrefix<T>(T message, [CallerMemberName] string functionName = "")
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsInfoEnabled == true)
                {
                    innerLogStartupInfo();
                    innerLogInfo(string.Format("{0} return value: {1}", functionName, message));
                }
            }
        }

        /// <summary>
        /// Same shape as LogCWithReturnValuePrefix, but gated by and written at debug level instead
        /// of info.
        /// </summary>
        internal static void LogDebugCWithReturnValuePrefix<T>(T message, [CallerMemberName] String functionName = "")
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();
                    innerLogDebug(string.Format("{0} return value: {1}", functionName, message));
                }
            }
        }

        /// <summary>
        /// Sets the flag before writing, so the banner is attempted only once even if the write
        /// throws; the banner goes through Fatal rather than the caller's level.
        /// </summary>
        private static void innerLogStartupInfo()
        {
            if (StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }

            StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            if (ModuleLogger != null) ModuleLogger.Fatal(m_sStartupInfo);
        }
        private static void innerLogInfo(string message)
        {
            if (ModuleLogger != null) ModuleLogger.Info(message);
        }
        private static void innerLogDebug(string message)
        {
            if (ModuleLogger != null) ModuleLogger.Debug(message);
        }

        /// <summary>
        /// Gated by IsUsageLogEnabled rather than a severity level, and written through UsageLog.
        /// </summary>
        internal static void LogUsage(string message)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsUsageLogEnabled == true)
                {
                    innerLogStartupInfo();
                    ModuleLogger.UsageLog(message);
                }
            }
        }

        internal static bool IsLogEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsInfoEnabled) return false;
            return true;
        }

        /// <summary>
        /// Unlike the other writers, this one does not trigger the startup banner.
        /// </summary>
        internal static void LogWarning(string message)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsWarnEnabled == true)
                {
                    ModuleLogger.Warn(message);
                }
            }
        }

        /// <summary>
        /// A null exception is logged with the placeholder text instead of throwing, and the
        /// exception is still passed on for its details.
        /// </summary>
        internal static void LogErrorC(Exception exception, [CallerMemberName] string functionName = "")
        {
            String message = exception?.Message ?? "<no error message provided>";

            LogErrorC(message, exception, functionName);
        }

        /// <summary>
        /// When the module logger cannot take errors, only the message reaches the fallback; the
        /// function name and exception details are dropped.
        /// </summary>
        internal static void LogErrorC(string message, Exception exception = null, [CallerMemberName] string functionName = "")
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled == true)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(functionName + " - " + message);
                if (exception != null)
                {
                    ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
                }
            }
            else
            {
                SE.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static void LogError(string message, Exception exception = null)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled == true)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
                if (exception != null)
                {
                    ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
                }
            }
            else
            {
                SE.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static void LogError(string message)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled == true)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(message);
            }
            else
            {
                SE.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static bool IsLogErrorEnabled()
        {
            if (ModuleLogger == null || !ModuleLogger.IsErrorEnabled) return false;
            return true;
        }

        /// <summary>
        /// Falls back by passing the exception object itself, so the fallback receives the full
        /// exception rather than just text.
        /// </summary>
        internal static void LogError(Exception ex)
        {
            if (ModuleLogger != null && ModuleLogger.IsErrorEnabled == true)
            {
                innerLogStartupInfo();
                ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
            {
                SE.Internal.Logging.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// A bad format does not stop the entry line: LogEnter("A", "B", "{0},{1}", 5) throws
        /// FormatException inside, which is written to the console, and "A.B()" is still logged.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();

                    string loggedParameterInfo = "";
                    try
                    {
                        loggedParameterInfo = string.Format(argumentFormat ?? "", args);
                    }
                    catch (Exception exception)
                    {
                        System.Console.WriteLine(exception.ToString());
                    }

                    try
                    {
                        ModuleLogger.Debug(ClassName + "." + functionName + "(" + loggedParameterInfo + ")");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// ClassName defaults to empty, so a call without it logs ".Foo(x)" with a leading dot;
        /// logger exceptions are swallowed.
        /// </summary>
        internal static void LogEnterC(String loggedParameterInfo = "", String ClassName = "", [CallerMemberName] string functionName = "")
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();

                    try
                    {
                        ModuleLogger.Debug(ClassName + "." + functionName + "(" + loggedParameterInfo + ")");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The form CarouselWindow uses; for example it logs "CarouselWindow.SetSelectedItem()" at
        /// debug level, with no argument formatting.
        /// </summary>
        internal static void LogEnter(string ClassName, string functionName)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();

                    ModuleLogger.Debug(ClassName + "." + functionName + "()");
                }
            }
        }

        /// <summary>
        /// Produces the same "Class.Function(args)" line as LogEnter; the outer catch also swallows
        /// failures from the logger itself.
        /// </summary>
        internal static void LogReturn(string ClassName, string functionName, string argumentFormat = null, params object[] args)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();

                    try
                    {
                        string loggedParameterInfo = "";
                        try
                        {
                            loggedParameterInfo = string.Format(argumentFormat ?? "", args);
                        }
                        catch (Exception exception)
                        {
                            System.Console.WriteLine(exception.ToString());
                        }

                        ModuleLogger.Debug(ClassName + "." + functionName + "(" + loggedParameterInfo + ")");
                    }
                    catch
                    {
                    }
                }
            }
        }

        internal static void LogDebug(string format, params object[] args)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();
                    // Without arguments the text is logged raw, so braces in a message such as "x
                    // {y}" appear literally instead of causing a FormatException.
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
        }

        /// <summary>
        /// Writes the full exception text from ExceptionManager at debug level, only when debug
        /// output is on.
        /// </summary>
        internal static void LogDebug(Exception ex)
        {
            if (ModuleLogger != null)
            {
                if (ModuleLogger.IsDebugEnabled == true)
                {
                    innerLogStartupInfo();
                    ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
                }
            }
        }

        /// <summary>
        /// Hands the exception to ExceptionManager.Publish directly, bypassing the module logger,
        /// its level checks and the startup banner.
        /// </summary>
        internal static void PublishException(Exception exception)
        {
            ExceptionManager.Publish(exception);
        }
    }
}
