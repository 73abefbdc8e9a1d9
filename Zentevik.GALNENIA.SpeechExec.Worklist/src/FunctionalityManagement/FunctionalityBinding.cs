using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>A toolbar function's functionality: its full ID and its handler.</summary>
    public class FunctionalityBinding
    {
        public FunctionalityBinding(string functionalityID, Action handler)
        {
            FunctionalityID = functionalityID;
            Handler = handler;
        }

        public string FunctionalityID { get; private set; }

        public Action Handler { get; private set; }
    }
}
