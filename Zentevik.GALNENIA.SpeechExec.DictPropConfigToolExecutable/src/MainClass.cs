using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool.Helper;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Microsoft.Win32;

namespace Zentevik.GALNENIA.SpeechExec.DictPropConfigToolExecutable
{
    public class MainClass
    {
        /// <summary>
        /// Read from LocalMachine, so the language applies to every user on the machine.
        /// </summary>
        private const String REGKEY_DICTPROPTOOL_ROOT_KEY   = @"SOFTWARE\Zentevik Speech\SpeechExec\Dictation Property Configuration";
        private const String REGVALUE_DICTPROPTOOL_UI_LANGUAGE = "Language";
        
        /// <summary>
        /// Windows Forms requires a single-threaded apartment for the UI thread, for clipboard and
        /// common dialogs.
        /// </summary>
        [STAThread]
        static void Main() 
        {
            // These two calls must run before any window is created; Windows Forms throws if
            // SetCompatibleTextRenderingDefault is called after the first control exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            // An empty result means no language was configured or the key could not be read, so
            // the culture is left unchanged.
            String cultureInfoName = getLanguageCodeFromRegistry();
            if (cultureInfoName != "")
            {
                CultureInfoManager.changeCulture(cultureInfoName);
            }
            
            // Initialize the registry key location for the dictation property configuration tool
            DictPropHelper.REGKEY_DICTPROPTOOL_ROOT_KEY = REGKEY_DICTPROPTOOL_ROOT_KEY;

            // Run the dictation property configuration tool as a standalone executable
            Application.Run(new DictationPropertyConfigurationToolManager(false).DictationPropertyConfigurationFrm);
        }
        
        /// <summary>
        /// Obtain the language (culture) code from the registry if available
        /// </summary>
        /// <returns>The culture code which was specified in the registry, or an empty string</returns>
        internal static String getLanguageCodeFromRegistry()
        {
            String result = null;
            try
            {
                RegistryKey registryKey = null;
                try
                {
                    // Open the language registry key
                    registryKey = Registry.LocalMachine.OpenSubKey(REGKEY_DICTPROPTOOL_ROOT_KEY);
                    if (registryKey != null)
                    {
                        // Read the language registry value
                        result = registryKey.GetValue(REGVALUE_DICTPROPTOOL_UI_LANGUAGE, "") as String;
                    }
                    
                    // Covers both a missing value and a value stored as a non-string type, since
                    // the "as String" cast yields null there; callers compare against "" and never
                    // expect null.
                    if (result == null)
                    {
                        result = "";
                    }
                }
                finally
                {
                    // Close the registry key
                    if (registryKey != null)
                    {
                        registryKey.Close();
                    }
                }
            }
            catch
            {
                // Silently ignore exceptions if culture info is unavailable
                result = "";
            }
            
            return result;
        }
    }
}
