using System;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Helpers;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Reading and writing the WebDrive folder rows as the settings pages show them.
    /// </summary>
    public static class LiveFolderExtensions
    {
        /// <summary>Only folders of a type that this program knows are offered.</summary>
        public static bool IsValidFolderTypeForProduct(DSAPPSETTINGS.LIVEFOLDERSRow folder)
        {
            return Enum.IsDefined(typeof(FolderTypeId), folder.FolderTypeForCurrentUser);
        }

        public static string GetFolderTypeName(this DSAPPSETTINGS.LIVEFOLDERSRow folder)
        {
            return ((FolderTypeId)folder.FolderTypeForCurrentUser).ToString();
        }

        public static string GetFriendlyName(this DSAPPSETTINGS.LIVEFOLDERSRow folder)
        {
            return folder.FolderName;
        }

        /// <summary>Takes over the edits made in the page's view model of this folder.</summary>
        public static void SetFromFolderVM(this DSAPPSETTINGS.LIVEFOLDERSRow folder, FolderVM folderVM)
        {
            folder.IsSelected = folderVM.IsSelected;
        }
    }
}
