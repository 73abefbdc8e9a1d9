using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Helpers;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// The place of the transcribe pending folder in the folder list: it shows whichever author
    /// folder is picked as the pending folder, or no name while none is.
    /// </summary>
    public class TranscribePendingFolderProxyVM : ObservableObject, IFolderVM
    {
        private FolderVM _FolderVM;

        private static readonly PropertyChangedEventArgs _FolderVMChangedArgs = CreateArgs<TranscribePendingFolderProxyVM>(o => o.FolderVM);

        private static readonly PropertyChangedEventArgs _FriendlyNameChangedArgs = CreateArgs<TranscribePendingFolderProxyVM>(o => o.FriendlyName);

        public FolderVM FolderVM
        {
            get { return _FolderVM; }
            set
            {
                if (_FolderVM != value)
                {
                    _FolderVM = value;
                    RaisePropertyChanged(_FolderVMChangedArgs);
                    RaisePropertyChanged(_FriendlyNameChangedArgs);
                }
            }
        }

        public string FolderTypeName => FolderTypeId.Author.ToString();

        public string FriendlyName => _FolderVM?.FriendlyName;

        public static TranscribePendingFolderProxyVM CreatePendingFolderForTranscribe()
        {
            return new TranscribePendingFolderProxyVM();
        }
    }
}
