using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
    /// <summary>
    /// Constants
    /// </summary>
    internal sealed class CommandLineConsts
    {
        #region constants
        //command line parameter systemadmin
        internal const String SYSADMIN = " /systemadmin ";
        //command line parameter "useradmin"
        internal const String USERADMIN = " /useradmin ";
        //command line parameter "hidden mode"
        internal const String HIDDENMODE = " /h ";
        //command line parameter "dpm protected"
        internal const String DPM_PROTECTED = " /p ";
        //command line parameter "disable file deletion, retrieval, etc. in Speech Exec UI"
        internal const String VIEW_PROTECTED = " /v ";
        //command line parameter to wait at startup
        internal const string WAIT_AT_STARTUP = " /w";

        /// <summary>
        /// These switches carry a value directly after the "=" or ":", so unlike the flags above
        /// they have no trailing space.
        /// </summary>
        internal const string UPDATE_REGKEYS = " /update_regkeys=";
        internal const string ACTIVATESELIVE_ACTIVATIONID = " /activateselive:";
        internal const string ACTIVATESELIVE_SUBSCRIPTIONID = " /subscription:";
        internal const string ACTIVATESELIVE_USERINFO = " /extra1:";
        /// <summary>
        /// Keeps the surrounding spaces so a plain substring search does not match it inside a
        /// longer switch.
        /// </summary>
        internal const string FORCED_HIDDEN_MODE = " /forcedhidden ";

        #endregion
    }
}
