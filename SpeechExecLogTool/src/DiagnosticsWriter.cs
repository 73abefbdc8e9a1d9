/*
 * Builds a plain-text diagnostics report in one StringBuilder and then writes it to disk. The
 * constructor opens a registry branch under the local machine hive and keeps its subkey names.
 * WriteDiagnosticsFile then appends, in order: system details with every environment variable, a
 * recursive dump of that registry branch, version, creation time and size for a fixed list of
 * system-directory files, and versions of all .dll and .exe files below a shared folder under
 * common files. WriteFile saves the text last. Failures on single entries are written into the
 * report or dropped, so one bad item does not stop the scan. The builder is a field and is never
 * reset, so a second call on the same instance writes the first report's text again ahead of the
 * new one.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace SpeechExecLogTool.DataHandling
{
    class DiagnosticsWriter
    {
        /// <summary>
        /// Supplies the system and common files paths plus the CPU and OS details printed in the
        /// first section.
        /// </summary>
        SysInfo m_sys;
        /// <summary>
        /// Starts as the local machine root and is replaced by the vendor subkey. It is null when
        /// that key does not exist.
        /// </summary>
        RegistryKey m_regkeySpeech;
        /// <summary>
        /// Null when the vendor key is missing. WriteDiagnosticsFile then writes a "not installed"
        /// line instead of a registry section.
        /// </summary>
        string[] m_subKeys;

        /// <summary>
        /// Each name is combined with the system directory and reported with its version, creation
        /// time and size. If a file cannot be opened, its exception message is written instead.
        /// </summary>
        string[] m_system32Files = { "SpeechExecLic.dll",
                                     "SpeechExecSpcapi.dll",
                                     "xmcipspct.dll",
                                     "xmcipspwa.dll",
                                     "xpsp0210c.dll",
                                     "xpsp6164c.dll",
                                     "xpsp6170c.dll",
                                     "xpsp6174c.dll",
                                     "xpspapdrv.dll",
                                     "xpspddi.dll",
                                     "xpspdss.dll",
                                     "xpspfidrv.dll",
                                     "xpsplog.dll",
                                     "xPspmp3.dll",
                                     "xpspsbext.dll",
                                     "xpspusbct.dll",
                                     "xGalneniaVecComm.dll",
                                     "xpspwave.dll",
                                     "xPspwma.dll",
                                     "smcplx.dll",
                                     "xpspcontr.exe",
                                     "xpsp6164a.exe",
                                     "xpspusbcf.exe"
        };

        /// <summary>
        /// Built by plain string concatenation in the constructor, so the result is a proper path
        /// only if CommonFilesDir ends with a backslash.
        /// </summary>
        string m_commonFilesSpeechExecDir = "";
        /// <summary>
        /// Initial capacity of 8192 characters; the builder grows on its own if the report is
        /// longer.
        /// </summary>
        StringBuilder m_diagnosticsString = new StringBuilder(1024 * 8);

        internal DiagnosticsWriter(SysInfo sys)
        {
            m_sys = sys;
            m_commonFilesSpeechExecDir = m_sys.CommonFilesDir + @"Zentevik Speech Shared\";

            try
            {
                // Any registry exception, for example one caused by missing access rights, is
                // rethrown, so the writer is never created half-initialised.
                m_regkeySpeech = Microsoft.Win32.Registry.LocalMachine;
                m_regkeySpeech = m_regkeySpeech.OpenSubKey(@"SOFTWARE\Zentevik Speech\");
                m_subKeys = m_regkeySpeech != null ? m_regkeySpeech.GetSubKeyNames() : null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void WriteDiagnosticsFile(string outputPath, string appDir)
        {
            try
            {
                string system = m_sys.SystemDir;

                // Each section starts with a bracketed heading, and every line ends in CRLF.
                m_diagnosticsString.Append("[SystemInformation]" + "\r\n" + "\r\n");
                m_diagnosticsString.Append("Application Directory: \t" + appDir + "\r\n");
                m_diagnosticsString.Append("CommonFiles Directory: \t" + m_sys.CommonFilesDir + "\r\n");
                m_diagnosticsString.Append("System Directory: \t" + m_sys.SystemDir + "\r\n");
                m_diagnosticsString.Append("CPU: \t" + m_sys.CPU + "\r\n");
                m_diagnosticsString.Append("OSVersion: \t" + m_sys.OSVersion + "\r\n");
                m_diagnosticsString.Append("OSVersionNumber: \t" + m_sys.OSVersionNumber + "\r\n");
                // Environment variables are appended inside the SystemInformation section,
                // directly after the OS lines.
                systemInformation();

                if (m_subKeys != null)
                {
                    m_diagnosticsString.Append("\r\n" + "\r\n" + "[RegistryKeys]" + "\r\n" + "\r\n");
                    iterateRegistry(m_subKeys, m_regkeySpeech);
                }
                else
                {
                    m_diagnosticsString.Append("No ZentevikSpeech software installed.");
                }

                m_diagnosticsString.Append("\r\n" + "\r\n" + "[System32]" + "\r\n" + "\r\n");
                foreach (string dll in m_system32Files)
                {
                    string file = Path.Combine(system, dll);
                    try
                    {
                        // Opening and closing the file first makes a missing or unreadable file
                        // throw here. The catch below then records the message in place of version
                        // data.
                        File.OpenRead(file).Close();
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(file);
                        FileInfo fi = new FileInfo(file);
                        // Writes three lines per file: the path with its file version, then the
                        // creation time, then the length in bytes.
                        m_diagnosticsString.Append( file + ":\t " + fvi.FileVersion + "\r\n"
                                                    + "\tCreation time:\t "+ fi.CreationTime + "\r\n"
                                                    + "\tSize:\t "+ fi.Length + "\r\n");
                    }
                    catch (Exception e)
                    {
                        m_diagnosticsString.Append(file + ":\t " + e.Message + "\r\n");
                    }
                }

                m_diagnosticsString.Append("\r\n" + "\r\n" + "[CommonFilesDir]" + "\r\n" + "\r\n");

                iterateFolder(m_commonFilesSpeechExecDir);

                // The file is written only after every section has been built, so an exception
                // thrown earlier leaves no report at all.
                WriteFile(outputPath);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Walks the tree depth-first. It recurses into a key's children before listing that key's
        /// own values, so a child's value lines appear above its parent's. Each line holds the full
        /// key name, the value name and the value. Any failure on a key, such as OpenSubKey
        /// returning null or denying access, silently skips that key and its whole subtree.
        /// </summary>
        void iterateRegistry(string[] regKeys, RegistryKey reg)
        {
                foreach (string key in regKeys)
                {
                    
                    try
                    {
                        RegistryKey subkey = reg.OpenSubKey(key);
                        iterateRegistry(subkey.GetSubKeyNames(), subkey);
                        foreach (string value in subkey.GetValueNames())
                        {
                            m_diagnosticsString.Append(subkey.Name + ": " + value + ": " + subkey.GetValue(value) + "\r\n");
                        }
                    }
                    catch { }
                }
        }

        void WriteFile(string sOutputPath)
        {
            // The report is created or overwritten. The finally block flushes and closes the
            // writer even when Write throws, and the exception still propagates to the caller.
            sOutputPath = Helper.AddMissingBackslash(sOutputPath);

            StreamWriter sw = null;

            try
            {
                // write system information file
                sw = new StreamWriter(Path.Combine(sOutputPath, Constants.SPEXEC_SYSTEM_INFO));
                sw.Write(m_diagnosticsString);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Writes one "name: value" line per process environment variable, in whatever order the
        /// returned dictionary enumerates them.
        /// </summary>
        internal void systemInformation()
        {
            var dictionaryEnumerator = Environment.GetEnvironmentVariables().GetEnumerator();
            while (dictionaryEnumerator.MoveNext())
            {
                try
                {
                    m_diagnosticsString.Append(dictionaryEnumerator.Key + ":\t\t " + dictionaryEnumerator.Value + "\r\n");
                }
                catch { }
            }
        }

        /// <summary>
        /// Searches all subfolders and keeps .dll and .exe files, comparing the extension without
        /// regard to case. A missing folder produces a one-line note. A file whose version cannot
        /// be read is marked "n.a.". An error while enumerating, such as a denied subfolder, ends
        /// the listing silently but keeps the lines already added.
        /// </summary>
        internal void iterateFolder(string sPath)
        {
            try
            {
                if (!Directory.Exists(sPath))
                {
                    m_diagnosticsString.AppendFormat("{0}: Folder does not exists.{1}", sPath, Environment.NewLine);
                    return;
                }

                foreach (string filePath in Directory.EnumerateFiles(sPath, "*.*", SearchOption.AllDirectories).
                    Where(s => s.ToLowerInvariant().EndsWith(".dll") || s.ToLowerInvariant().EndsWith(".exe")))
                {
                    try
                    {
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(filePath);
                        // FileName is the full path of the file, so each line identifies exactly
                        // which copy was found.
                        m_diagnosticsString.Append(fvi.FileName + ":\t " + fvi.FileVersion + "\r\n");
                    }
                    catch
                    {
                        m_diagnosticsString.AppendLine(filePath + ":\t\t n.a.");
                    }
                }
            }
            catch { }
        }
    }
}
