namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    using System;
    using System.Windows.Forms;
    using Zentevik.GALNENIA.SpeechExec.Common;
    using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
    using Zentevik.GALNENIA.SpeechExec.Common.Tools.DigitalAudio;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.Core.DataAccess;
    using Zentevik.GALNENIA.SpeechExec.Core.EventHandling;
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
    using Zentevik.GALNENIA.SpeechExec.DictController;
    using Zentevik.GALNENIA.SpeechExec.DictController.Dictation;
    using Zentevik.GALNENIA.SpeechExec.DictPropUI;
    using Zentevik.GALNENIA.SpeechExec.Recognition.Offline;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
    using Zentevik.GALNENIA.SpeechExec.Worklist.DataAccess;
    using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
    using Properties;
    using SpExec.Common.Environment;
    using SpeechExec.Common.Profiles;
    using SpeechExec.Common.Version;
    using SpeechExec.Dictate;
    using SpeechExec.SpeechControl.Common;
    using SpeechExec.WebDrive.Client;
    using SpeechExec.WebDrive.Client.Activation;
    using SpeechExec.WebDrive.Client.Activation.ClientSettings;
    using SpeechExec.WebDrive.Client.Simenc;
    using SpeechExec.WebDrive.Client.WebDriveServer;
    using SpeechExec.WebDrive.LocalCache;

    /// <summary>
    /// It contains all the necessary workflow management methods for dictations in the worklist.
    /// </summary>
    public static partial class WorkflowManager
    {
        #region Static methods

        /// <summary>
        /// Handles the property command for an open dictation. The handler reports its outcome
        /// through the EventArg&lt;bool&gt; value, so e must be an EventArg&lt;bool&gt; or the
        /// casts throw.
        /// </summary>
        private static void onProcExistingDictPropertyClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onProcExistingDictPropertyClicked");
         
            // A true result from the validation means errors are present. The dialog is then not
            // shown and the caller sees false.
            if (PlayRecController.I.ValidateDictationPropertyChanges())
            {
                //if any validation error is present we do not show the properties, skipping further flow instead
                ((EventArg<bool>)e).Value = false;
                return;
            }

            // The dialog is opened for the temporary XML companion file with its extension
            // removed, not for the original dictation.
            displayDictPropDlg(DirectoryHelper.getFullFileNameWithoutExtension(m_sTmpDictXMLFullFileSpec), null, true, null, PlayRecController.I.IsSimplePlayer);

            // Properties are saved only when the dialog was confirmed. Saving on cancel would
            // write back edits the user rejected.
            if (!DictContWrapper.DictPropUI.DialogCanceled)
            {
                DictContWrapper.DictPropUI.SaveDictationProperties();
            }

            ((EventArg<bool>)e).Value = !DictContWrapper.DictPropUI.DialogCanceled;
        }
        #endregion

        #region Internal classes
        /// <summary>
        /// Holds the state and last user name a dictation had before a state change.
        /// OldDictationState stays Invalid until a previous state is recorded.
        /// </summary>
        internal class SetDictationStateReturnValue
        {
            internal enDictationState OldDictationState = enDictationState.Invalid;
            internal string OldLastUserName;
        }

        /// <summary>
        /// Class,storing the extra information about the file being processed.
        /// </summary>
        private class ProcessingFileInfo
        {
            #region Properties
            /// <summary>
            /// Gets or sets the value indicating whether the file being processed is the web driven dictation.
            /// </summary>
            /// <value><c>true</c> if this instance is web driven dictation; otherwise, <c>false</c>.</value>
            public Boolean IsWebDrivenDictation { get; set; }

            /// <summary>
            /// Gets or sets the value indicating whether the file being processed is the sr dictation.
            /// </summary>
            /// <value><c>true</c> if this instance is sr dictation; otherwise, <c>false</c>.</value>
            public Boolean IsSrDictation { get; set; }
            #endregion
        }

        /// <summary>
        /// Represents the dictation files, involved in workflow
        /// </summary>
        public struct DictFiles
        {
            /// <summary>
            /// The spec fields keep the case of the paths given, as a case-sensitive file system
            /// needs them; comparisons against them ignore case where the callers make them.
            /// </summary>
            private string m_OrigDictFileSpec;                  //the original dictation 
            private string m_OrigDictFileSpecCaseSensitive;     //the original dictation file spec as is, case sensitive
            private string m_OrigDictFileName;                  //the original dictation file name
            private string m_OrigDictFileNameWithExtension;     //the original dictation file name, with extension
            private string m_OrigDictFileFullPath;              //the original dictation file full path
            private string m_OrigDictFileExtension;             //the original dictation file extension
            private string m_OrigXmlFileSpec;                   //the original dictation's xml companion file spec
            private string m_OrigSpecInstrFileSpec;             //the original dictation's special instructions file spec
            private string m_TmpDictFileSpec;                   //the temporary dictation file spec
            private string m_TmpDictFileSpecCaseSensitive;     //the temporary dictation file spec as is, case sensitive
            private string m_TmpDictFileFullPath;               //the temporary dictation file full path
            private string m_TmpXmlFileSpec;                    //the temporary dictation's xml companion file spec

            #region Constructor          
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="origDictFileSpec">original dictation file spec</param>
            public DictFiles(string origDictFileSpec)
                : this(origDictFileSpec, "")
            {
                // This overload passes an empty temp folder, so all temporary-file fields stay
                // empty.
                Trace.LogEnter("SetDictationStateReturnValue", "DictFiles", "{0}", origDictFileSpec);
            }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="origDictFileSpec">original dictation file spec</param>
            /// <param name="sTempFolder">the local folder for temporary files</param>
            internal DictFiles(string origDictFileSpec, string sTempFolder)
            {
                // The constructor fills every field before leaving, even on early return. A struct
                // constructor has to assign every field before it returns.
                Trace.LogEnter("SetDictationStateReturnValue", "DictFiles", "{0}, {1}", origDictFileSpec, sTempFolder);

                // Fields start empty so that an empty spec or temp folder leaves them empty rather
                // than null.
                m_OrigDictFileName = m_OrigDictFileFullPath = m_OrigDictFileExtension = m_OrigXmlFileSpec = m_OrigSpecInstrFileSpec = m_OrigDictFileNameWithExtension = "";
                m_TmpDictFileSpec = m_TmpDictFileSpecCaseSensitive = m_TmpDictFileFullPath = m_TmpXmlFileSpec = "";

                //original dictation file
                m_OrigDictFileSpecCaseSensitive = origDictFileSpec.Trim();
                m_OrigDictFileSpec = m_OrigDictFileSpecCaseSensitive;
                // A blank spec leaves every derived field empty. A null spec throws at the Trim
                // call above.
                if (m_OrigDictFileSpec == "")
                {
                    return;
                }

                m_OrigDictFileName = DirectoryHelper.getFileNameWithoutExtension(m_OrigDictFileSpec);                   //dictation name
                m_OrigDictFileFullPath = DirectoryHelper.getDirectory(m_OrigDictFileSpec, true);                        //dictation directory
                m_OrigDictFileExtension = DirectoryHelper.getFileExtension(m_OrigDictFileSpec, true);                   //extention
                m_OrigDictFileNameWithExtension = DirectoryHelper.getFileName(m_OrigDictFileSpec, true);                //file name with extension

                //special instructions file
                m_OrigSpecInstrFileSpec = m_OrigDictFileFullPath + m_OrigDictFileName + "i" + m_OrigDictFileExtension;
                //XML companion file
                m_OrigXmlFileSpec = m_OrigDictFileSpec + ".xml";

                // The temporary fields are derived only when a temp folder is given. Otherwise
                // they stay empty.
                if ((sTempFolder != null) && (sTempFolder != ""))
                {
                    // The backslash must be present before the file name is concatenated. Without
                    // it the folder and the name would run together.
                    sTempFolder = DirectoryHelper.addMissingBackslash(sTempFolder);  //add backslash if missing
                    //temporary file directory
                    m_TmpDictFileFullPath = sTempFolder;
                    //temporary dictation file spec
                    m_TmpDictFileSpecCaseSensitive = sTempFolder + m_OrigDictFileNameWithExtension;
                    m_TmpDictFileSpec = m_TmpDictFileSpecCaseSensitive;
                    //XML companion file
                    m_TmpXmlFileSpec = m_TmpDictFileSpec + ".xml";
                }
            }
            #endregion

            #region Properties

            /// <summary>
            /// Gets or sets the original dictation file spec.
            /// </summary>
            public string OrigDictFileSpec
            {
                get
                {
                    return m_OrigDictFileSpec;
                }
                // Setting this property recomputes the XML companion spec; the derived name and
                // path keep their values from construction.
                set
                {
                    m_OrigDictFileSpec = value.Trim();
                    // A null value throws here, because Trim is called on it.
                    m_OrigDictFileSpecCaseSensitive = value.Trim();
                    m_OrigXmlFileSpec = m_OrigDictFileSpec + ".xml";
                }
            }

            /// <summary>
            /// Gets the original dictation file spec case sensitive.
            /// </summary>
            public string OrigDictFileSpecCaseSensitive
            {
                get
                {
                    return m_OrigDictFileSpecCaseSensitive;
                }
            }

            /// <summary>
            /// Gets or sets the original dictation file name.
            /// </summary>
            internal string OrigDictFileName
            {
                get
                {
                    return m_OrigDictFileName;
                }
                set
                {
                    m_OrigDictFileName = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the original dictation file name with extension.
            /// </summary>
            internal string OrigDictFileNameWithExtension
            {
                get
                {
                    return m_OrigDictFileNameWithExtension;
                }
                set
                {
                    m_OrigDictFileNameWithExtension = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the original dictation file path.
            /// </summary>
            internal string OrigDictFileFullPath
            {
                get
                {
                    return m_OrigDictFileFullPath;
                }
                set
                {
                    //make file name and path lower-case since the WebDrive function requires it this way
                    m_OrigDictFileFullPath = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the original dictation file extension.
            /// </summary>
            internal string OrigDictFileExtension
            {
                get
                {
                    return m_OrigDictFileExtension;
                }
                set
                {
                    //make file name and path lower-case since the WebDrive function requires it this way
                    m_OrigDictFileExtension = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the original dictation's XML file spec.
            /// </summary>
            internal string OrigXmlFileSpec
            {
                get
                {
                    return m_OrigXmlFileSpec;
                }
                set
                {
                    //make file name and path lower-case since the WebDrive function requires it this way
                    m_OrigXmlFileSpec = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the original dictation's SpecInstruction file spec.
            /// </summary>
            internal string OrigSpecInstrFileSpec
            {
                get
                {
                    return m_OrigSpecInstrFileSpec;
                }
                set
                {
                    //make file name and path lower-case since the WebDrive function requires it this way
                    m_OrigSpecInstrFileSpec = value.Trim().ToLower();
                }
            }

            /// <summary>
            /// Gets or sets the temporary dictation file spec.
            /// </summary>
            internal string TmpDictFileSpec
            {
                get
                {
                    return m_TmpDictFileSpec;
                }
                // Unlike the Orig* setters, the Tmp* setters do not trim the value.
                set
                {
                    m_TmpDictFileSpec = value;
                    m_TmpDictFileSpecCaseSensitive = value;
                }
            }

            /// <summary>
            /// Gets the temporary dictation file spec case sensitive.
            /// </summary>
            internal string TmpDictFileSpecCaseSensitive
            {
                get
                {
                    return m_TmpDictFileSpecCaseSensitive;
                }
            }

            /// <summary>
            /// Gets or sets the temporary dictation file path.
            /// </summary>
            internal string TmpDictFileFullPath
            {
                get
                {
                    return m_TmpDictFileFullPath;
                }
                set
                {
                    m_TmpDictFileFullPath = value;
                }
            }

            /// <summary>
            /// Gets or sets the temporary dictation's XML file spec.
            /// </summary>
            internal string TmpXmlFileSpec
            {
                get
                {
                    return m_TmpXmlFileSpec;
                }
                set
                {
                    m_TmpXmlFileSpec = value;
                }
            }
            #endregion
        }

        /// <summary>
        /// Define here all the steps that should be stored when user is working with SIS, 
        /// but application was either closed brutally, or there was a critical error in the application.
        /// </summary>
        internal enum UIWorkflowStep
        {
            /// <summary>
            /// The numeric values are explicit and kept stable, because steps are stored for
            /// recovery after a crash. Renumbering them would misread steps that were saved
            /// earlier.
            /// </summary>
            DigitalRecorderStarted = 0,
            DigitalRecorderClosed = 1,
            DigitalPlayerStarted  = 2,
            DigitalPlayerClosed   = 3,
            OnlineRecorderStarted = 4,
            OnlineRecorderClosed  = 5,
            CorrectionWindowStarted = 6,
            CorrectionWindowClosed = 7,
            DigitalRecorderFinished = DigitalRecorderClosed,
            SRFinished = OnlineRecorderClosed
        }

        #endregion
    }
}
