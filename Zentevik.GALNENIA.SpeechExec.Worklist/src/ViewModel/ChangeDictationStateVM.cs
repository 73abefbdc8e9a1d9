/*
 * Holds, as one shared instance, the state options offered for changing the state of selected
 * dictations. Initialize stores the author and Dragon flags and clears the options. Assigning
 * DictationFilePaths reads each dictation's properties and asks DictStateHelper for the options,
 * so Initialize must run before paths are assigned for its flags to apply. IsAvailable reports
 * whether any option exists.
 */
using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.ViewModel
{
    public sealed class ChangeDictationStateVM : ViewModelBase
    {
        private static ChangeDictationStateVM _instance;

        private bool _isDragonAvailableAndEnabled;
        private bool _isAuthor;
        private string[] _dictationFilePaths;

        private List<DictationStateOption> _stateOptions;
        private DictationStateOption _selectedStateOption;

        private ChangeDictationStateVM()
        {
            Trace.LogEnter("ChangeDictationStateVM", "ChangeDictationStateVM");
            StateOptions = new List<DictationStateOption>();
        }

        public void Initialize(bool isAuthor, bool isDragonAvailableAndEnabled)
        {
            Trace.LogEnter("ChangeDictationStateVM", "Initialize", "{0}, {1}",
                isAuthor, isDragonAvailableAndEnabled);

            _isAuthor = isAuthor;
            _isDragonAvailableAndEnabled = isDragonAvailableAndEnabled;
            // Assigning null runs UpdateStateOptions, whose else branch clears the list.
            DictationFilePaths = null;
            StateOptions.Clear();
        }

        public void Deinitialize()
        {
            Trace.LogEnter("ChangeDictationStateVM", "Deinitialize");
            DictationFilePaths = null;
            StateOptions.Clear();
        }

        private void UpdateStateOptions()
        {
            Trace.LogEnter("ChangeDictationStateVM", "UpdateStateOptions");

            if (DictationFilePaths != null && DictationFilePaths.Length > 0)
            {
                // The two arrays run parallel to DictationFilePaths, so index i in each describes
                // the same file.
                bool[] isSrDictations = new bool[DictationFilePaths.Length];
                enDictationState[] states = new enDictationState[DictationFilePaths.Length];

                for (int i = 0; i < DictationFilePaths.Length; i++)
                {
                    var dictPropObj = DictContWrapper.getDictationPropertyObject(DictationFilePaths[i]);
                    isSrDictations[i] = dictPropObj.IsSrDictation;
                    states[i] = dictPropObj.State;
                }

                // The helper's result replaces the list instead of filling it, so a caller still
                // holding the earlier list does not see the new options.
                StateOptions = DictStateHelper.GetStateOptions(_isAuthor, isSrDictations,
                    IsDragonAvailableAndEnabled, states, DictationFilePaths);
            }
            else
                StateOptions.Clear();
        }

        public static ChangeDictationStateVM I
        {
            get
            {
                // The instance is created on first access and never reset here.
                if (_instance == null)
                    _instance = new ChangeDictationStateVM();
                return _instance;
            }
        }

        public bool IsAvailable
        {
            // This is false when no paths are set, when the helper returns no options, or after a
            // failure while reading properties.
            get { return StateOptions.Count > 0; }
        }

        public String[] DictationFilePaths
        {
            get { return _dictationFilePaths; }
            set
            {
                try
                {
                    _dictationFilePaths = value;
                    // Any exception while reading properties, such as one from a path whose
                    // properties object is null, is logged and leaves an empty option list.
                    UpdateStateOptions();
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    StateOptions.Clear();
                }
            }
        }

        public bool IsDragonAvailableAndEnabled
        {
            get { return _isDragonAvailableAndEnabled; }
        }

        public DictationStateOption SelectedStateOption
        {
            get { return _selectedStateOption; }
            // The selection is not reset by Initialize or Deinitialize.
            set { _selectedStateOption = value; }
        }

        public List<DictationStateOption> StateOptions
        {
            get { return _stateOptions; }
            private set { _stateOptions = value; }
        }
    }
}
