/*
 * Builds one toolbar button for each entry of ToolbarFunctionalityBindings.FunctionalityBindings
 * and lets other code set each button's enabled, checked and visible state by its
 * MainFunctionality. Each item keeps a reference to its owner, so its Text follows the owner's
 * IsToolbarButtonTextVisible. Its command runs the binding's functionality ID through
 * FunctionalityController, and only while IsEnabled is true.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Functionality.Main;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Toolbar
{
    /// <summary>
    /// View model of the main toolbar: one button per toolbar function bound to a
    /// functionality; a button executes its functionality and follows its enabled, checked and
    /// visible state.
    /// </summary>
    public class MainToolbarVM : ObservableObject
    {
        private bool _isToolbarButtonTextVisible = true;

        public MainToolbarVM()
        {
            // The items are created once, in the order the bindings enumerate. A functionality
            // missing from the bindings never gets a button.
            Items = new ObservableCollection<MainToolbarItemVM>(
                ToolbarFunctionalityBindings.FunctionalityBindings.Select(b => new MainToolbarItemVM(this, b.Key, b.Value)));
        }

        public ObservableCollection<MainToolbarItemVM> Items { get; private set; }

        public bool IsToolbarButtonTextVisible
        {
            get { return _isToolbarButtonTextVisible; }
            set
            {
                _isToolbarButtonTextVisible = value;
                RaisePropertyChanged("IsToolbarButtonTextVisible");
                // Text reads the flag from the owner, so each item must raise its own change
                // notice, or bound labels keep their old text.
                foreach (MainToolbarItemVM item in Items) item.RaiseTextChanged();
            }
        }

        public void SetFunctionalityEnabled(MainFunctionality functionality, bool enabled)
        {
            MainToolbarItemVM item = Find(functionality);
            if (item != null) item.IsEnabled = enabled;
        }

        public void SetFunctionalityChecked(MainFunctionality functionality, bool isChecked)
        {
            MainToolbarItemVM item = Find(functionality);
            if (item != null) item.IsChecked = isChecked;
        }

        public void SetFunctionalityVisibility(MainFunctionality functionality, bool visible)
        {
            MainToolbarItemVM item = Find(functionality);
            if (item != null) item.IsVisible = visible;
        }

        private MainToolbarItemVM Find(MainFunctionality functionality)
        {
            // Only the first match is returned, so if two buttons share a functionality, only the
            // first is ever changed. All three setters ignore a functionality that has no button.
            return Items.FirstOrDefault(i => i.Functionality == functionality);
        }
    }

    /// <summary>One toolbar button.</summary>
    public class MainToolbarItemVM : ObservableObject
    {
        private readonly MainToolbarVM _owner;
        private bool _isEnabled;
        private bool _isChecked;
        /// <summary>
        /// Buttons start visible but disabled, so no command runs until SetFunctionalityEnabled
        /// turns its button on.
        /// </summary>
        private bool _isVisible = true;

        internal MainToolbarItemVM(MainToolbarVM owner, MainFunctionality functionality, FunctionalityBinding binding)
        {
            _owner = owner;
            Functionality = functionality;
            Binding = binding;
            // The can-execute check reads IsEnabled on every query, and the IsEnabled setter
            // raises CanExecuteChanged so that bound buttons query again.
            Command = new RelayCommand(() => FunctionalityController.executeFunctionality(binding.FunctionalityID), () => IsEnabled);
        }

        public MainFunctionality Functionality { get; private set; }

        public FunctionalityBinding Binding { get; private set; }

        public ICommand Command { get; private set; }

        /// <summary>The functionality's localized name, empty while texts are hidden.</summary>
        public string Text
        {
            get
            {
                if (!_owner.IsToolbarButtonTextVisible) return "";
                string sID = Binding.FunctionalityID;
                // An ID longer than 33 characters whose 33rd character from the end is '_' loses
                // that underscore and the 32 characters after it. For example, a 40-character ID
                // keeps its first 7 characters as the lookup name. All other IDs are used whole.
                string sLocalizationID = sID.Length > 33 && sID[sID.Length - 33] == '_' ? sID.Substring(0, sID.Length - 33) : sID;
                // When WLStrings has no text under that name, the enum member's name is shown
                // instead.
                return WLStrings.ResourceManager.GetString(sLocalizationID) ?? Functionality.ToString();
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; RaisePropertyChanged("IsEnabled"); ((RelayCommand)Command).RaiseCanExecuteChanged(); }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; RaisePropertyChanged("IsChecked"); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; RaisePropertyChanged("IsVisible"); }
        }

        internal void RaiseTextChanged()
        {
            RaisePropertyChanged("Text");
        }
    }
}
