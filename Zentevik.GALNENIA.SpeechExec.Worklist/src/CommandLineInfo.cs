using System;
using Zentevik.GALNENIA.SpeechExec.Worklist.Constants;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The switches of the program's command line (CommandLineConsts). A flag is set when its
    /// switch, with the spaces around it, is found in the command line; a value switch carries its
    /// value up to the next space.
    /// </summary>
    internal sealed class CommandLineInfo
    {
        private readonly string m_CommandLine;

        internal CommandLineInfo(string[] args)
        {
            // Padded with spaces so that the first and last switch match the constants too.
            m_CommandLine = " " + string.Join(" ", args ?? new string[0]) + " ";
        }

        internal bool SystemAdmin => has(CommandLineConsts.SYSADMIN);
        internal bool UserAdmin => has(CommandLineConsts.USERADMIN);
        internal bool Hidden => has(CommandLineConsts.HIDDENMODE);
        internal bool DPMProtected => has(CommandLineConsts.DPM_PROTECTED);
        internal bool ViewProtected => has(CommandLineConsts.VIEW_PROTECTED);
        internal bool WaitAtStartup => has(CommandLineConsts.WAIT_AT_STARTUP);
        internal bool ForcedHiddenMode => has(CommandLineConsts.FORCED_HIDDEN_MODE);

        internal string UpdateRegKeys => value(CommandLineConsts.UPDATE_REGKEYS);
        internal string ActivateSELiveActivationID => value(CommandLineConsts.ACTIVATESELIVE_ACTIVATIONID);
        internal string ActivateSELiveSubscriptionID => value(CommandLineConsts.ACTIVATESELIVE_SUBSCRIPTIONID);
        internal string ActivateSELiveUserInfo => value(CommandLineConsts.ACTIVATESELIVE_USERINFO);

        private bool has(string sSwitch)
        {
            return m_CommandLine.IndexOf(sSwitch, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The value after the switch, null when the switch is not given.</summary>
        private string value(string sSwitch)
        {
            int start = m_CommandLine.IndexOf(sSwitch, StringComparison.OrdinalIgnoreCase);
            if (start < 0)
            {
                return null;
            }
            start += sSwitch.Length;
            return m_CommandLine.Substring(start, m_CommandLine.IndexOf(' ', start) - start);
        }
    }
}
