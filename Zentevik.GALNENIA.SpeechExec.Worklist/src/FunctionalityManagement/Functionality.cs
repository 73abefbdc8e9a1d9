using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// One registered command: its ID, its handler and its state.
    /// </summary>
    internal class Functionality
    {
        internal Functionality(FunctionalityID funcID, bool bEnabled, bool bEnablingAllowed, Delegate handler)
        {
            FuncID = funcID;
            EnablingAllowed = bEnablingAllowed;
            Enabled = bEnabled && bEnablingAllowed;
            FunctionalityExecutorHandler = handler;
        }

        internal FunctionalityID FuncID { get; }

        internal bool Enabled { get; set; }

        /// <summary>False keeps the command disabled whatever is asked.</summary>
        internal bool EnablingAllowed { get; }

        internal bool BeingExecuted { get; set; }

        /// <summary>A command that may not run again while it runs.</summary>
        internal bool SingleExecute { get; set; }

        internal Delegate FunctionalityExecutorHandler { get; }
    }
}
