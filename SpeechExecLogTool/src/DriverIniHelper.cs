/*
 * Reads and writes the logging settings kept in driver INI files. LoadLogComponentFromIniFile
 * resolves a driver name to a path with GetIniFilePath. It reads Enable and File from the
 * LOGInitSettings section through the Win32 GetPrivateProfileString and turns them into a
 * DriverLogComponent with level Detail or Off. SaveLogComponentToIniFile goes the other way:
 * CreateIniContent fills a template INI from the resources, replacing only the values of matching
 * keys, and the result is written over the driver's file in ASCII. One lazily created instance is
 * reached through I, and IsValidDriverLogPath is a static check on a log folder.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Runtime.InteropServices;

using System.IO; // for file and path functions

namespace SpeechExecLogTool.DataHandling
{
    class DriverIniHelper
    {
        private static DriverIniHelper m_Inst = null;

        /// <summary>
        /// P/Invoke of the Win32 call, which copies a key's value into the buffer, up to nSize
        /// characters. It returns the given default when the section or key is absent.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string lpAppName, 
            string lpKeyName, string lpDefault, 
            StringBuilder lpReturnedString,
            int nSize, string lpFileName);

        /// <summary>
        /// Get profile string from private ini file
        /// </summary>
        /// <param name="lpAppName">App name</param>
        /// <param name="lpKeyName">Key name</param>
        /// <param name="iDefault">Default value</param>
        /// <param name="lpFileName">File path and name</param>
        /// <returns>int value</returns>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileInt(string lpAppName,
           string lpKeyName, int iDefault, string lpFileName);

        /// <summary>
        /// Private so that callers must go through I.
        /// </summary>
        private DriverIniHelper() { }

        internal DriverLogComponent LoadLogComponentFromIniFile(string sDriverIniFileName)
        {
            // A null or empty name yields null rather than a component.
            if (string.IsNullOrEmpty(sDriverIniFileName))
            {
                return null;
            }

            // The component name is stored without ".ini", which GetIniFilePath needs in order to
            // recognise the driver on a later save.
            sDriverIniFileName = Helper.RemoveFileExtensionIfExists(sDriverIniFileName, Constants.EXTENSION_INI);

            try
            {
                string sInifile = GetIniFilePath(sDriverIniFileName);
                if (Helper.FileExists(sInifile))
                {
                    // get the log enable setting for entire driver.
                    StringBuilder sbEnable = new StringBuilder(Constants.BUFFER_SIZE);
                    // A missing Enable key gives "", which counts as logging off.
                    GetPrivateProfileString(Constants.INI_CONTENT_TEXT_SECTION_NAME_LOG_INIT_SETTINGS,
                        Constants.INI_CONTENT_TEXT_ENABLE,
                        "",
                        sbEnable, Constants.BUFFER_SIZE, sInifile);
                    // For example, " Yes " becomes "yes" and turns logging on, while "true" leaves
                    // it off.
                    bool loggingEnabled = (sbEnable.ToString().Trim().ToLower() == Constants.INI_CONTENT_TEXT_YES.Trim().ToLower());

                    StringBuilder sbLogFile = new StringBuilder(Constants.BUFFER_SIZE);
                    GetPrivateProfileString(Constants.INI_CONTENT_TEXT_SECTION_NAME_LOG_INIT_SETTINGS,
                        Constants.INI_CONTENT_TEXT_FILE, "",
                        sbLogFile, Constants.BUFFER_SIZE, sInifile);

                    // No subcomponents are passed, so DriverLogComponent keeps the File value
                    // exactly as read.
                    return new DriverLogComponent(sDriverIniFileName, 
                        loggingEnabled ? enLogLevel.Detail : enLogLevel.Off, sbLogFile.ToString(), null);
                }

                // return default log component
                return new DriverLogComponent(sDriverIniFileName, enLogLevel.Off, "", null);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        internal void SaveLogComponentToIniFile(DriverLogComponent logComp)
        {
            // A null component writes nothing.
            if (logComp == null)
            {
                return;
            }

            StreamWriter sw = null;
            try
            {
                List<DriverIniSetting> settings = new List<DriverIniSetting>();

                // enable field
                string sVal = logComp.LogLevel == enLogLevel.Detail ? Constants.INI_CONTENT_TEXT_YES : Constants.INI_CONTENT_TEXT_NO;
                // Any level other than Detail is stored as "no", so finer distinctions between
                // levels do not survive a save.
                DriverIniSetting setting = new DriverIniSetting(Constants.INI_CONTENT_TEXT_SECTION_NAME_LOG_INIT_SETTINGS,
                    Constants.INI_CONTENT_TEXT_ENABLE, 
                    sVal);
                settings.Add(setting);

                // log file field
                sVal = logComp.LogFilePath;
                setting = new DriverIniSetting(Constants.INI_CONTENT_TEXT_SECTION_NAME_LOG_INIT_SETTINGS,
                                                                        Constants.INI_CONTENT_TEXT_FILE, sVal);
                settings.Add(setting);

                // Only keys already present in the resource template are filled. A setting whose
                // key is not in the template is not added to the file.
                string sIniContent = CreateIniContent(global::SpeechExecLogTool.Properties.Resources.SampleDriver, settings);

                string sPath = GetIniFilePath(logComp.Name);
                // For security purpose, deleting existing read only file and creating new file
                if(Helper.ClearReadOnlyFileAttribute(sPath))
                {
                    // The file is removed when the helper reports true, so the writer below always
                    // starts a new file.
                    File.Delete(sPath);
                }
                // Encoding.ASCII replaces non-ASCII characters, for example in a log path, with
                // '?'.
                sw = new StreamWriter(sPath,false, Encoding.ASCII);
                sw.Write(sIniContent);
            }
            catch (System.Exception ex)
            {
                throw ex;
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
        /// Returns false for a null or empty name or path. A path that fails Helper.IsValidPath
        /// gets a second try only if it starts with ".\". For example, ".\sample_drivers\log" loses
        /// its dot and becomes "C:\sample_drivers\log" before being checked again. The patched path
        /// is only tested and never returned.
        /// </summary>
        internal static bool IsValidDriverLogPath(string sCompName, string sPath)
        {
            // first do basic validation
            if (string.IsNullOrEmpty(sPath) || string.IsNullOrEmpty(sCompName))
            {
                return false;
            }

            bool bIsValidPath = Helper.IsValidPath(sPath);

            // if check failed, check also with appended C: drive and trimmed the "*.*"
            // if check passed, the path does not have valid drive letter, but will patch this to C:
            //      this means ".\sample_drivers\log" is considered valid
            if (!bIsValidPath)
            {
                sPath = sPath.Trim();
                if (sPath.StartsWith(@".\"))
                {
                    sPath = sPath.Remove(0, 1).Insert(0, "C:");
                    bIsValidPath = Helper.IsValidPath(sPath);
                }
            }

            return bIsValidPath;
        }

        /// <summary>
        /// Returns "" for a null or empty name. The driver comparisons use the name as passed, so
        /// routing works only for a bare name such as "xpspdss", which gives SystemDir + "xpspdss"
        /// + ".ini". A name given with ".ini" skips both branches and keeps no folder. Any other
        /// name comes back unchanged apart from the extension.
        /// </summary>
        internal string GetIniFilePath(string sIniFileName)
        {
            // return empty string if not given
            if (string.IsNullOrEmpty(sIniFileName))
            {
                return "";
            }

            // remove extension if it exists
            string sRetPath = Helper.RemoveFileExtensionIfExists(sIniFileName, Constants.EXTENSION_INI);

            // find the right file if the given name is not enough
            if (sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPDDI.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPDSS.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPFIDRV.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPMP3.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPWAVE.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.FILE_DRIVER_XPSPWMA.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.MCI_CONTROL_DRIVER_XMCIPSPCT.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.MCI_CONTROL_DRIVER_XPSPUSBCT.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.CONVERSION_MODULE_SPEECHEXEC_SPCAPI.Trim().ToLower()
                || sIniFileName.Trim().ToLower() == Constants.MCI_AUDIO_DRIVER_XMCIPSPWA.Trim().ToLower())
            {
                // Plain concatenation, so this relies on SystemDir ending with a backslash.
                sRetPath = SysInfo.I.SystemDir + sIniFileName;
            }
            else if (sIniFileName.Trim().ToLower() == Constants.DPM_CONTROL_FILES_DPMCTRL.Trim().ToLower()
                    || sIniFileName.Trim().ToLower() == Constants.AUDIO_COM_SMEXAUDIO.Trim().ToLower())
            {
                sRetPath = Path.Combine(SysInfo.I.ZentevikSpeechSharedComponentsDir, sIniFileName);
            }

            // add the missing extension
            if (!sRetPath.Trim().ToLower().EndsWith(Constants.EXTENSION_INI.Trim().ToLower()))
            {
                sRetPath += Constants.EXTENSION_INI;
            }

            return sRetPath;
        }

        /// <summary>
        /// Copies the template line by line, tracking the current section from its bracketed
        /// headings. A key line is rewritten only when a setting matches both its section and key,
        /// trimmed and ignoring case, and carries a non-empty value. Every other line is copied
        /// unchanged. A null or empty source is returned as-is, and null settings mean no
        /// replacements. Output lines end with the StringWriter's newline.
        /// </summary>
        private string CreateIniContent(string source, List<DriverIniSetting> settings)
        {
            // if no source, return empty
            if (string.IsNullOrEmpty(source))
            {
                return source;
            }

            // clear all settings if there is no settings class given
            if (settings == null)
            {
                settings = new List<DriverIniSetting>();
            }

            StringReader sr = new StringReader(source);
            StringWriter sw = new StringWriter();

            string sLine = "";
            string tempLine = "";
            string sAppName = "";
            string sKeyName = "";
            string sCurrentValue = "";

            while ((sLine = sr.ReadLine()) != null)
            {
                // check if it is an appname and get the appname
                if (sLine.Trim().StartsWith("[") && sLine.Trim().EndsWith("]"))
                {
                    // For a header starting in column 0, such as "[LogSystem]", IndexOf is 0 and
                    // LastIndexOf is 10, so this becomes Substring(1, 9), which is "LogSystem".
                    sAppName = sLine.Substring(sLine.IndexOf("[")+1, sLine.LastIndexOf("]")-1);
                    if (sAppName == null)
                    {
                        sAppName = "";
                    }
                    sw.WriteLine(sLine);
                    continue;
                }

                // check if it is a keyname and get the keyname
                int index = sLine.IndexOf("=");
                // Lines without '=', such as comments and blank lines, are copied through
                // unchanged.
                if (index < 0)
                {
                    sw.WriteLine(sLine);
                    continue;
                }

                sCurrentValue = "";
                // The key keeps any spaces before '=', which the trimmed comparison below ignores.
                sKeyName = sLine.Substring(0, index);

                // set values
                if (!string.IsNullOrEmpty(sKeyName))
                {
                    foreach (DriverIniSetting setting in settings)
                    {
                        if (setting != null
                            && !string.IsNullOrEmpty(setting.AppName)
                            && !string.IsNullOrEmpty(setting.KeyName)
                            && setting.AppName.Trim().ToLower() == sAppName.Trim().ToLower()
                            && setting.KeyName.Trim().ToLower() == sKeyName.Trim().ToLower())
                        {
                            // The first matching setting wins. An empty value leaves sCurrentValue
                            // empty, so the template's original line is kept.
                            sCurrentValue = setting.Value;
                            break;  // once found, stop iterating for this node, go to the next node
                        }
                    }
                }


                // write the line
                if (!string.IsNullOrEmpty(sCurrentValue))
                {
                    // write the node name
                    tempLine = sLine.Substring(0, index += 1);

                    // add whitespaces following "="
                    while (sLine.Length > index && Helper.IsWhiteSpace(sLine[index]))
                    {
                        // The whitespace after '=' is preserved so that the rewritten line keeps
                        // the template's spacing.
                        tempLine += sLine[index];
                        index++;
                    }

                    // For example, "File = old.log" with the value "c:\logs\x.log" becomes "File =
                    // c:\logs\x.log". Anything after the old value on that line is dropped.
                    sw.WriteLine(tempLine + sCurrentValue);
                }
                else
                {
                    sw.WriteLine(sLine);
                }
            }

            // return result
            return sw.ToString();
        }

        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// </summary>
        internal static DriverIniHelper I
        {
            get 
            {
                if(m_Inst == null)
                {
                    m_Inst = new DriverIniHelper();
                }

                return m_Inst;
            }
        }
    }
}
