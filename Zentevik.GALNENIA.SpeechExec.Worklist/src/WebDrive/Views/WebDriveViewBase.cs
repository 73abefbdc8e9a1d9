/*
 * Connects a cloud operation to the Worklist user interface. Progress percentages go through
 * UpdateProgressPercent to a virtual hook that steps the optional progress form, and the abort
 * state is read from that same form. An exception is first raised through the error event manager
 * together with the dictation and the account name, and only then logged and shown. Every display
 * step is virtual, so subclasses can change how errors and messages appear.
 */
using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Interfaces;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    /// <summary>
    /// The Worklist side of a cloud operation: shows its progress on the given progress form,
    /// its errors and messages in message boxes, and keeps the dictation it works on.
    /// </summary>
    public class WebDriveViewBase : IWebDriveViewBase
    {
        /// <summary>
        /// Null when built with the parameterless constructor; IsAborting and
        /// InternalUpdateProgressPercent check for null before using it.
        /// </summary>
        protected IProgressCallback _progressForm;
        protected WebDriveErrorEventManager _eventManager = new WebDriveErrorEventManager();
        /// <summary>
        /// When false, percentages are dropped in UpdateProgressPercent and never reach
        /// InternalUpdateProgressPercent, including its overrides.
        /// </summary>
        private bool _updateProgressPercent;

        /// <summary>
        /// No progress form, and percentage updates stay enabled through the default argument.
        /// </summary>
        public WebDriveViewBase()
            : this(null)
        {
        }

        public WebDriveViewBase(IProgressCallback progressForm, bool updateProgressPercent = true)
        {
            _progressForm = progressForm;
            _updateProgressPercent = updateProgressPercent;
            // A virtual call from the base constructor runs a subclass override before the
            // subclass constructor body, so overrides cannot rely on fields that body sets.
            AttachEvents();
        }

        public string DictationFileSpec { get; private set; }

        public int SubscriptionId
        {
            // Resolved anew on each read; -1 is passed as the default value for the setting.
            get { return ObjectFactory.GetInstance<WebDriveSettingsController>().Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1); }
        }

        public void SetDictationFileSpec(string dictationFileSpec)
        {
            DictationFileSpec = dictationFileSpec;
        }

        public void UpdateProgressPercent(int percent)
        {
            if (_updateProgressPercent)
            {
                InternalUpdateProgressPercent(percent);
            }
        }

        public bool IsAborting
        {
            // Without a progress form nothing here can request an abort, so the result is false.
            get { return _progressForm != null && _progressForm.IsAborting; }
        }

        public bool ExcludeBackgroundProcessedItems
        {
            get { return InternalExcludeBackgroundProcessedItems(); }
        }

        public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning()
        {
            // Passes false and this view's progress form, which may be null.
            WebDriveAutoSynchronizator.I.InterruptSynchronizationAndWaitForExitIfRunning(false, _progressForm);
        }

        public void HandleException(Exception ex)
        {
            // Subscribers get the dictation set through SetDictationFileSpec (null if it was never
            // set) and the current account name before the error is logged and shown.
            _eventManager.Raise(ex, DictationFileSpec, ObjectFactory.GetInstance<ConnectionManager>().AccountName);
            HandleWebDriveExceptions(ex);
        }

        protected virtual void AttachEvents()
        {
        }

        protected virtual void InternalUpdateProgressPercent(int percent)
        {
            if (_progressForm != null)
            {
                _progressForm.StepTo(percent);
            }
        }

        protected virtual bool InternalExcludeBackgroundProcessedItems()
        {
            // Subclasses override this to include items that background synchronization processes.
            return true;
        }

        protected virtual void HandleWebDriveExceptions(Exception ex)
        {
            Trace.LogError(ex);
            DisplayWebDriveExceptionError(ex.Message);
        }

        protected virtual void DisplayWebDriveExceptionError(string errorMessage)
        {
            ShowWebDriveErrorSafe(errorMessage);
        }

        protected virtual void DisplayWebDriveExceptionErrorForUploadQueue(string errorMessage, string buttonText)
        {
            // The base ignores the button text and shows the plain error.
            DisplayWebDriveExceptionError(errorMessage);
        }

        protected virtual void ShowWebDriveErrorSafe(string message)
        {
            FormManager.MsgBoxError(message);
        }

        protected virtual void DisplayWebDriveMessage(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(message, title, buttons, icon);
        }
    }
}
