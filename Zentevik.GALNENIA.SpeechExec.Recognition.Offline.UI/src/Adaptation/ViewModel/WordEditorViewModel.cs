/*
 * Edits the written and spoken form of one word row from an unknown-words data set, and validates
 * the word on every change. Each property setter stores the new value and re-runs validation.
 * Validation checks for an empty written form or a clash with another row, sets or clears the
 * error in the Word slot, and raises change notifications, including one for IsOKEnabled. Edits
 * stay in the view model until SaveChanges copies both forms back to the row passed to the
 * constructor.
 */
using Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel
{
    public sealed class WordEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Data set whose rows are scanned for duplicates. The row being edited is among them and
        /// is skipped by reference.
        /// </summary>
        private DSUnknownWords _knownWords = null;
        private DSUnknownWords.UnknownWordsRow _editingRow = null;
        private string _writtenForm = "";
        private string _spokenForm = "";

        public WordEditorViewModel(DSUnknownWords words, DSUnknownWords.UnknownWordsRow editingRow)
        {
            Trace.LogEnter("WordEditorViewModel", "WordEditorViewModel");
            _knownWords = words;
            _editingRow = editingRow;
            // WrittenForm is assigned first, so its validation runs while _spokenForm is still
            // empty. The SpokenForm assignment then validates again with both values, so the final
            // error state is correct.
            WrittenForm = _editingRow.WrittenForm;
            SpokenForm = _editingRow.SpokenForm;
        }

        /// <summary>
        /// Saves the new word to Datarow
        /// </summary>
        public void SaveChanges()
        {
            Trace.LogEnter("WordEditorViewModel", "SaveChanges");
            // Writes both forms back without validating them again. The row does not change until
            // this is called.
            _editingRow.WrittenForm = WrittenForm;
            _editingRow.SpokenForm = SpokenForm;
        }

        /// <summary>
        /// validates the Word.
        /// </summary>
        private void ValidateWord()
        {
            Trace.LogEnter("WordEditorViewModel", "ValidateWord");
            string strError = "";             
            if (string.IsNullOrEmpty(_writtenForm))
            {
                strError = Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_EMPTY_WORD;
            }
            else
            {
                strError = IsExistingWord();
            }

            // IsExistingWord returns an empty string when there is no clash, so only a non-empty
            // message sets the error.
            if (strError != "")
            {
                SetError((int)Validation.Word, strError);
                return;
            }
            ClearError((int)Validation.Word);            
        }

        private string IsExistingWord()
        {
            Trace.LogEnter("WordEditorViewModel", "IsExistingWord");
            foreach (DSUnknownWords.UnknownWordsRow row in _knownWords.UnknownWords.Rows)
            {
                // This reference check skips the row being edited, so the row's own unchanged
                // values are not reported as a duplicate.
                if (row != _editingRow)
                {
                    // A word whose spoken form equals its written form counts as the same as a row
                    // with that written form and an empty spoken form. For example, a new
                    // ("Foo","Foo") clashes with an existing ("Foo",""). All comparisons here are
                    // case-sensitive.
                    if (string.Compare(_spokenForm, _writtenForm, false) == 0 && string.Compare(row.WrittenForm, _writtenForm, false) == 0 && string.Compare(row.SpokenForm, "", false) == 0)
                    {
                        return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM;
                    }
                    else if (string.Compare(_spokenForm, "", false) == 0 && string.Compare(row.WrittenForm, _writtenForm, false) == 0 && string.Compare(row.SpokenForm, _writtenForm, false) == 0)
                    {
                        return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST_WITH_EMPTY_SPOKENFORM;
                    }
                    else if (string.Compare(row.WrittenForm, _writtenForm, false) == 0 && string.Compare(row.SpokenForm, _spokenForm, false) == 0)
                    {
                        return Strings.MESSAGE_TEXT_LEXICON_ADAPTATION_WORD_ALREADY_EXIST;
                    }          
                }
            }
            return "";
        }

        /// <summary>
        /// Gets/sets the Written form
        /// </summary>
        public string WrittenForm
        {
            get { return _writtenForm; }
            set
            {
                _writtenForm = value;  
                // Validation runs before the notifications, so IsOKEnabled reads the updated error
                // state.
                ValidateWord();
                OnPropertyChanged("WrittenForm");
                OnPropertyChanged("IsOKEnabled");
            }
        }

        /// <summary>
        /// Gets/Sets Spoken form
        /// </summary>
        public string SpokenForm
        {
            get { return _spokenForm; }
            set
            {
                _spokenForm = value;
                ValidateWord();
                OnPropertyChanged("SpokenForm");
                OnPropertyChanged("IsOKEnabled");
            }
        }

        /// <summary>
        /// Enable/Disable of OK button based on error
        /// </summary>
        public bool IsOKEnabled
        {
            get
            {
                // True only when ValidateWord has left no error in the Word slot.
                return HasError[(int)Validation.Word] == false;
            }
        }
    }
}
