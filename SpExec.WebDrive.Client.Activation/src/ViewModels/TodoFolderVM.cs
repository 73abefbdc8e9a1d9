using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// A local folder (a FOLDERS row) on the settings pages; it has no WebDrive folder type.
    /// </summary>
    public class TodoFolderVM : ObservableObject, IFolderVM
    {
        private bool _IsSelected;

        private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = CreateArgs<TodoFolderVM>(o => o.IsSelected);

        public int ID { get; private set; }

        public string FolderTypeName => string.Empty;

        public string FriendlyName { get; private set; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (_IsSelected != value)
                {
                    _IsSelected = value;
                    RaisePropertyChanged(_IsSelectedChangedArgs);
                }
            }
        }

        public static TodoFolderVM CreateFromFOLDERSRow(DSAPPSETTINGS.FOLDERSRow folder)
        {
            return new TodoFolderVM { ID = folder.ID, FriendlyName = folder.NAME, IsSelected = folder.IsSelected };
        }
    }
}
