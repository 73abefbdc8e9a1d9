/*
 * Hands out module loggers and publishes exceptions, all written as lines to
 * System.Diagnostics.Trace. Each line carries a timestamp, a level, a source name and the message.
 * Module loggers discard debug, info and usage messages and report those levels as off.
 * ExceptionManager.Publish goes through LogError, which tags its lines with the name SpeechExec.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Internal.Logging
{
    /// <summary>
    /// A named module logger, as each assembly's Trace class holds one.
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsUsageLogEnabled { get; }
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Fatal(string message);
        void UsageLog(string message);
    }

    /// <summary>
    /// Hands out module loggers. Warnings and errors are written to the trace listeners; the
    /// debug, info and usage levels are off.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Each call returns a new logger; the name only tags its lines.
        /// </summary>
        public static ILog GetLogger(string name) => new ModuleLog(name);

        public static void LogError(string message) => Write("Error", "SpeechExec", message);

        public static void LogError(Exception exception) => LogError(ExceptionManagement.ExceptionManager.ExceptionString(exception));

        internal static void Write(string level, string name, string message)
        {
            // The timestamp uses the sortable "u" pattern, followed by the level and the bracketed
            // name.
            System.Diagnostics.Trace.WriteLine(string.Format("{0:u} {1} [{2}] {3}", DateTime.Now, level, name, message));
        }

        private class ModuleLog : ILog
        {
            private readonly string _name;

            public ModuleLog(string name) { _name = name; }

            /// <summary>
            /// Callers can test these flags to skip building messages that would be discarded.
            /// </summary>
            public bool IsDebugEnabled => false;
            public bool IsInfoEnabled => false;
            public bool IsWarnEnabled => true;
            public bool IsErrorEnabled => true;
            public bool IsUsageLogEnabled => false;
            public void Debug(string message) { }
            public void Info(string message) { }
            public void UsageLog(string message) { }
            public void Warn(string message) => Write("Warn", _name, message);
            public void Error(string message) => Write("Error", _name, message);
            public void Fatal(string message) => Write("Fatal", _name, message);
        }
    }
}

namespace Zentevik.GALNENIA.SpeechExec.Internal.ExceptionManagement
{
    public static class ExceptionManager
    {
        /// <summary>
        /// A null exception gives an empty string instead of throwing, so publishing null writes an
        /// empty error line.
        /// </summary>
        public static string ExceptionString(Exception exception) => exception == null ? string.Empty : exception.ToString();

        public static void Publish(Exception exception) => Logging.Logger.LogError(exception);
    }
}
