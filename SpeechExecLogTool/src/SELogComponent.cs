/*
 * LogComponent subtype for application log settings. It adds no state and forwards both
 * constructors, so a level given together with children is recomputed from them.
 */
using System.Collections.Generic;

namespace SpeechExecLogTool.DataHandling
{
    class SELogComponent : LogComponent
    {
        #region constructors

        internal SELogComponent(string sName, enLogLevel logLevel, List<LogComponent> subComponents)
            : base(sName, logLevel, subComponents)
        { }

        internal SELogComponent(string sName, enLogLevel logLevel, bool isLocked, List<LogComponent> subComponents)
            : base(sName, logLevel, isLocked, subComponents)
        { }

        #endregion constructors
    }
}
