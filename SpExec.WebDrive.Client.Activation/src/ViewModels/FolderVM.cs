using System;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// A WebDrive folder of the account (a LIVEFOLDERS row) on the settings pages.
    /// </summary>
    public class FolderVM : ObservableObject, IFolderVM
    {
        private bool _IsSelected;

        private static readonly PropertyChangedEventArgs _IsSelectedChangedArgs = CreateArgs<FolderVM>(o => o.IsSelected);

        public int SubscriptionId { get; private set; }

        public Guid FolderId { get; private set; }

        public string FolderTypeName { get; private set; }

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

        public static FolderVM CreateFromLIVEFOLDERSRow(DSAPPSETTINGS.LIVEFOLDERSRow folder)
        {
            return new FolderVM
            {
                SubscriptionId = folder.SubscriptionID,
                FolderId = folder.FolderID,
                FolderTypeName = folder.GetFolderTypeName(),
                FriendlyName = folder.GetFriendlyName(),
                IsSelected = folder.IsSelected,
            };
        }
    }
}
