/*
 * Routes this module's log calls to one logger named after the assembly, and checks the matching
 * level first so that most messages are only built and sent when that level is on. A static
 * constructor fetches the logger and prepares a startup banner with the entry assembly, its
 * version, the OS and the DPI scale. The first enabled info, debug, usage or error call writes
 * that banner once before its own message, guarded by the flag in StartupTimeLogFlag. Error
 * methods fall back to the static Logger.LogError when the module logger is missing or the error
 * level is off. Entry, return and return-value helpers use caller names to prefix each message
 * with the traced method.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Zentevik.GALNENIA.SpeechExec.Internal;
using Zentevik.GALNENIA.SpeechExec.Internal.Logging;
using Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement;

namespace Zentevik.GALNENIA.SpeechExec
{
    /// <summary>
    /// Trace class
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Trace
    {
        /// <summary>
        /// Set once by the static constructor; every method checks it for null before use, so
        /// without a logger only the error fallbacks still produce output.
        /// </summary>
        private static ILog ModuleLogger = null;
        /// <summary>
        /// Stays empty unless the static constructor builds the banner completely;
        /// innerLogStartupInfo writes it as it stands, empty or not.
        /// </summary>
        private static string m_sStartupInfo = String.Empty;

        static Trace()
        {
            // Obtains the top-level logger of this module. Best practice: load this logger into static memory.
            Trace.ModuleLogger = Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.GetLogger(typeof(Trace).Assembly.GetName().Name);

            #region Create the message that will be logged when the very first line is logged
            try
            {
                // GetEntryAssembly returns null when no managed entry point started the process,
                // and in that case no banner is built.
                System.Reflection.Assembly EntryAssembly = Assembly.GetEntryAssembly();
                if (null != EntryAssembly)
                {
                    AssemblyName name = EntryAssembly.GetName();

                    // The whole string is assigned in one step, so an exception anywhere in the
                    // expression leaves the field empty and is swallowed by the catch below. For
                    // the DPI line, a scale factor of 1.25 becomes 125%, and 1.255 is truncated by
                    // the int cast to 125%.
                    Trace.m_sStartupInfo = Environment.NewLine +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-" + Environment.NewLine +
                        "Entry assembly: " + name.Name + Environment.NewLine +
                        "File version  : " + name.Version.ToString() +
                        string.Format("{0}OS            : {1}, {2}",
                            Environment.NewLine,
                            Environment.OSVersion,
                            OSFriendlyNameHelper.FriendlyName) +
                        GetSensitiveInformation() +
                        string.Format("{0}DPI scaling   : {1}%",
                            Environment.NewLine,
                            (int)(100 * DpiHelper.GetScaleFactor(false))) +
                        Environment.NewLine +
                        "*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-*-" + "\n";
                }
            }
            catch
            {
            }
            #endregion
        }

        private static string GetSensitiveInformation()
        {
            return string.Empty;
        }

        /// <summary>
        /// Creates an informational trace log message.
        /// </summary>
        /// <param name="message">The message.</param>
        internal static void Log(string message)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsInfoEnabled)
            {
                Trace.innerLogStartupInfo();

                innerLogInfo(message);
            }
        }

        internal static void LogC(string message, [CallerMemberName]string functionName = "")
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsInfoEnabled)
            {
                Trace.innerLogStartupInfo();

                // Called from SaveFile with "done", this logs "SaveFile - done"; functionName is
                // filled from the calling member's name only when the caller omits it.
                innerLogInfo(functionName + " - " + message);
            }
        }

        internal static void LogCWithReturnValuePrefix<T>(T message, [CallerMemberName]string functionName = "")
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsInfoEnabled)
            {
                Trace.innerLogStartupInfo();

                // Called from GetCount with 5, this logs "GetCount return value: 5"; a null
                // message is formatted as an empty string.
                innerLogInfo(string.Format("{0} return value: {1}",
                                           functionName,
                                           message));
            }
        }

        internal static void LogDebugCWithReturnValuePrefix<T>(T message, [CallerMemberName]string functionName = "")
        {
            if ((null != Trace.ModuleLogger) &&
                (Trace.ModuleLogger.IsDebugEnabled))
            {
                Trace.innerLogStartupInfo();

                // Produces the same text as the info variant, but only when debug is enabled, and
                // writes it at debug level.
                innerLogDebug(string.Format("{0} return value: {1}",
                                           functionName,
                                           message));
            }
        }

        private static void innerLogStartupInfo()
        {
            if (Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged)
            {
                return;
            }

            // The flag is set before writing, so even if Fatal throws, the banner is not attempted
            // again.
            Internal.SELogging.StartupTimeLogFlag.AssemblyInfoHasBeenLogged = true;

            if (null != Trace.ModuleLogger)
            {
                // The banner is written at Fatal level, whichever level the triggering call used.
                Trace.ModuleLogger.Fatal(Trace.m_sStartupInfo);
            }
        }

        private static void innerLogInfo(string message)
        {
            if (null != Trace.ModuleLogger)
            {
                Trace.ModuleLogger.Info(message);
            }
        }

        private static void innerLogDebug(string message)
        {
            if (null != Trace.ModuleLogger)
            {
                Trace.ModuleLogger.Debug(message);
            }
        }

        internal static void LogUsage(string message)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsUsageLogEnabled)
            {
                Trace.innerLogStartupInfo();

                // Usage messages go to the logger's separate UsageLog channel, gated by
                // IsUsageLogEnabled rather than by the info level.
                Trace.ModuleLogger.UsageLog(message);
            }
        }

        internal static bool IsLogEnabled()
        {
            if (null == Trace.ModuleLogger || !Trace.ModuleLogger.IsInfoEnabled)
            {
                return false;
            }

            return true;
        }

        internal static void LogWarning(String message)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsWarnEnabled)
            {
                Trace.ModuleLogger.Warn(message);
            }
        }

        internal static void LogErrorC(Exception exception, [CallerMemberName]string functionName = "")
        {
            // A null exception is logged with the placeholder text "<no error message provided>",
            // and no detail entry follows it.
            LogErrorC((exception != null ? exception.Message : null) ?? "<no error message provided>", exception, functionName);
        }

        internal static void LogErrorC(String message, Exception exception = null, [CallerMemberName]string functionName = "")
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsErrorEnabled)
            {
                Trace.innerLogStartupInfo();

                // For example, from Load with "bad header" the first entry is "Load - bad header";
                // the exception's detail string then follows as a second error entry.
                Trace.ModuleLogger.Error(functionName + " - " + message);

                if (null != exception)
                {
                    Trace.ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
                }
            }
            else
            {
                // The fallback receives only the message, without the caller name or the exception
                // detail.
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static void LogError(String message, Exception exception = null)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsErrorEnabled)
            {
                Trace.innerLogStartupInfo();

                Trace.ModuleLogger.Error(message);

                if (null != exception)
                {
                    Trace.ModuleLogger.Error(ExceptionManager.ExceptionString(exception));
                }
            }
            else
            {
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        /// <summary>
        /// A call that passes only a message binds to this overload rather than to the one with an
        /// optional exception, because C# prefers candidates that omit no optional parameters.
        /// </summary>
        internal static void LogError(String message)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsErrorEnabled)
            {
                Trace.innerLogStartupInfo();

                Trace.ModuleLogger.Error(message);
            }
            else
            {
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(message);
            }
        }

        internal static bool IsLogErrorEnabled()
        {
            if (null == Trace.ModuleLogger || !Trace.ModuleLogger.IsErrorEnabled)
            {
                return false;
            }

            return true;
        }

        internal static void LogError(Exception ex)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsErrorEnabled)
            {
                Trace.innerLogStartupInfo();

                Trace.ModuleLogger.Error(ExceptionManager.ExceptionString(ex));
            }
            else
            {
                // In this overload the fallback receives the exception itself rather than a
                // message.
                Zentevik.GALNENIA.SpeechExec.Internal.Logging.Logger.LogError(ex);
            }
        }

        internal static void LogEnter(string ClassName, string functionName, string argumentFormat, params object[] args)
        {
            if ((null != Trace.ModuleLogger) &&
                (Trace.ModuleLogger.IsDebugEnabled))
            {
                Trace.innerLogStartupInfo();

                String argumentLoggedInfo = "";

                try
                {
                    // For example, LogEnter("Job", "Start", "{0}, {1}", 7, "a") gives
                    // "Job.Start(7, a)". A null format gives "Job.Start()". A format with more
                    // placeholders than arguments throws FormatException; it is caught and printed
                    // to the console, and the line is still written with empty parentheses.
                    argumentLoggedInfo = String.Format(argumentFormat ?? "", args);
                }
                catch (Exception e) // when we get an exception here, just ignore the parameter logging. Better a successful log message than no log message
                {
                    Console.WriteLine(e.ToString());
                }
                try
                {
                    // Any exception from the logger here is swallowed, so the call returns
                    // normally.
                    Trace.ModuleLogger.Debug(ClassName + "." + functionName + "(" + argumentLoggedInfo + ")");
                }
                catch
                {
                }
            }
        }

        internal static void LogEnterC(string loggedParameterInfo = "", string ClassName = "", [CallerMemberName]string functionName = "")
        {
            if ((null != Trace.ModuleLogger) &&
                (Trace.ModuleLogger.IsDebugEnabled))
            {
                Trace.innerLogStartupInfo();

                try
                {
                    // ClassName defaults to empty, so a call that omits it logs ".Method(...)"
                    // with a leading dot.
                    Trace.ModuleLogger.Debug(ClassName + "." + functionName + "(" + loggedParameterInfo + ")");
                }
                catch
                {
                }
            }
        }

        internal static void LogEnter([CallerMemberName]string functionName = "")
        {
            // The named argument skips both earlier optionals, which produces ".Caller()" with an
            // empty class name and empty parameters.
            LogEnterC(functionName: functionName);
        }

        internal static void LogEnter(string ClassName, string functionName)
        {
            if ((null != Trace.ModuleLogger) &&
                (Trace.ModuleLogger.IsDebugEnabled))
            {
                Trace.innerLogStartupInfo();

                // This overload has no try block, so an exception from the logger reaches the
                // caller.
                Trace.ModuleLogger.Debug(ClassName + "." + functionName + "()");
            }
        }

        internal static void LogReturn(string ClassName, string functionName, string argumentFormat = null, params object[] args)
        {
            if ((null != Trace.ModuleLogger) &&
                (Trace.ModuleLogger.IsDebugEnabled))
            {
                Trace.innerLogStartupInfo();

                try
                {
                    String argumentLoggedInfo = "";
                    try
                    {
                        // The output has the same "Class.Func(...)" shape as LogEnter; the outer
                        // try also swallows failures from the logger.
                        argumentLoggedInfo = String.Format(argumentFormat ?? "", args);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }

                    Trace.ModuleLogger.Debug(ClassName + "." + functionName + "(" + argumentLoggedInfo + ")");
                }
                catch
                {
                }
            }
        }

        internal static void LogDebug(String format, params object[] args)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsDebugEnabled)
            {
                Trace.innerLogStartupInfo();

                // With no arguments the format is logged verbatim, so text such as "map {x}" is
                // never passed to String.Format; with arguments, "{0} of {1}" with 3 and 5 becomes
                // "3 of 5".
                if (0 != args.Length)
                {
                    Trace.ModuleLogger.Debug(String.Format(format, args));
                }
                else
                {
                    Trace.ModuleLogger.Debug(format);
                }
            }
        }


        internal static void LogDebug(Exception ex)
        {
            if (null != Trace.ModuleLogger && Trace.ModuleLogger.IsDebugEnabled)
            {
                Trace.innerLogStartupInfo();

                // The full exception text comes from ExceptionManager at debug level; when debug
                // is off, nothing is written and no fallback is used.
                Trace.ModuleLogger.Debug(ExceptionManager.ExceptionString(ex));
            }
        }

        internal static void PublishException(Exception exception)
        {
            // Hands the exception to ExceptionManager.Publish with no level check and no startup
            // banner.
            ExceptionManager.Publish(exception);
        }
    }
}
