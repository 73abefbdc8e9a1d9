using Microsoft.Win32;

namespace Zentevik.GALNENIA.SpeechExec.Analytics
{
    /// <summary>The machine's identity as the usage events name it.</summary>
    public static class SPSTelemetryInitializer
    {
        internal const string MachineIdKey = @"SOFTWARE\Microsoft\SQMClient";

        /// <summary>The machine GUID (with its braces) from the registry, "default" when there is none.</summary>
        public static string GetMachineGuidFromRegistry()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(MachineIdKey))
            {
                return key?.GetValue("MachineId") as string ?? "default";
            }
        }
    }
}
