using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper;
using System;
using System.Windows.Forms;
using UICommon = Zentevik.GALNENIA.SpeechExec.UICommon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.Forms
{
    /// <summary>
    /// The word editor form
    /// </summary>
    public partial class FrmWordEditor : UICommon.Forms.FrmBase
    {
        private WordEditorViewModel _wordEditorViewModel;
        private DSUnknownWords _words;
        private DSUnknownWords.UnknownWordsRow _editingRow;

        #region Constructor
        /// <summary>
        /// Constructor of FrmWordEditor
        /// </summary>
        public FrmWordEditor(DSUnknownWords words,
            DSUnknownWords.UnknownWordsRow editingRow)
        {
            Trace.LogEnter();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Kept only to build the view model in Initialize; the form reads nothing from them
            // itself.
            _words = words;
            _editingRow = editingRow;

            // Initialize form
            Initialize();
        } 
        #endregion
        #region Private method

        /// <summary>
        /// Initialize the form.
        /// </summary>
        private void Initialize()
        {
            Trace.LogEnter();

            // The view model must exist before BindControls runs, since every binding below reads
            // its properties.
            _wordEditorViewModel = new WordEditorViewModel(_words, _editingRow);

            // Bind controls to ViewModel
            BindControls();
        }


        /// <summary>
        /// Binds controls to ViewModel.
        /// </summary>
        private void BindControls()
        {
            // Each control's bindings are cleared before adding, so calling this again never
            // stacks duplicate bindings on one property.
            Trace.LogEnter();

            // clear all the existing databindings
            txtWrittenForm.DataBindings.Clear();
            // add the databindings
            txtWrittenForm.DataBindings.Add("Text", _wordEditorViewModel, "WrittenForm", false, DataSourceUpdateMode.OnPropertyChanged);

            // clear all the existing databindings
            picWordEditorError.DataBindings.Clear();
            // add the databindings
            ToolTipHelper.I.BindControlToViewModelError(this.toolTipManager, picWordEditorError, _wordEditorViewModel, (int)WordEditorViewModelErrors.ErrorInvalidWord);

            // clear all the existing databindings
            txtSpokenForm.DataBindings.Clear();
            // add the databindings
            txtSpokenForm.DataBindings.Add("Text", _wordEditorViewModel, "SpokenForm", false, DataSourceUpdateMode.OnPropertyChanged);

            // clear all the existing databindings
            btnOK.DataBindings.Clear();
            // add the databindings
            btnOK.DataBindings.Add("Enabled", _wordEditorViewModel, "IsOKEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Runs only when the button is enabled, which the IsOKEnabled binding allows just for
        /// valid input.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Trace.LogEnter();

            // Only saves; the dialog closes through the button's DialogResult of OK, so Cancel and
            // the close box never reach SaveChanges.
            _wordEditorViewModel.SaveChanges();
        }

        #endregion
    }
}
