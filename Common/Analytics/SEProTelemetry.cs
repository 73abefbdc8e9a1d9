using System.Collections.Generic;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Analytics
{
    /// <summary>
    /// The program's usage events. Stand-in for the telemetry service: events are collected and
    /// Flush writes them to the trace output instead of sending them.
    /// </summary>
    public static class SEProTelemetry
    {
        private static readonly List<string> s_Pending = new List<string>();

        public static void TrackEvent(string eventName, params (string, object)[] properties)
        {
            lock (s_Pending)
            {
                s_Pending.Add(eventName + ": " + string.Join(", ", properties.Select(p => p.Item1 + "=" + p.Item2)));
            }
        }

        /// <summary>Hands on the collected events; afterwards none are pending.</summary>
        public static void Flush()
        {
            lock (s_Pending)
            {
                foreach (string item in s_Pending)
                {
                    System.Diagnostics.Trace.WriteLine(item, "Telemetry");
                }
                s_Pending.Clear();
            }
        }
    }
}
