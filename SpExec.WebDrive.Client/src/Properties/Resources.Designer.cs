namespace SpExec.WebDrive.Client.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SpExec.WebDrive.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }
        
        public static string DefaultSubscriptionName => ResourceManager.GetString("DefaultSubscriptionName", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionAlwaysAsk => ResourceManager.GetString("TSNumberOfSpeakersOptionAlwaysAsk", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionOne => ResourceManager.GetString("TSNumberOfSpeakersOptionOne", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionTwo => ResourceManager.GetString("TSNumberOfSpeakersOptionTwo", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionThree => ResourceManager.GetString("TSNumberOfSpeakersOptionThree", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionFourToFive => ResourceManager.GetString("TSNumberOfSpeakersOptionFourToFive", resourceCulture);
        
        public static string TSNumberOfSpeakersOptionSixAndMore => ResourceManager.GetString("TSNumberOfSpeakersOptionSixAndMore", resourceCulture);
        
        public static string WarningChangeToSuspendedUser => ResourceManager.GetString("WarningChangeToSuspendedUser", resourceCulture);
        
        public static string WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheck => ResourceManager.GetString("WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheck", resourceCulture);
        
        public static string WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheckInTranscribe => ResourceManager.GetString("WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheckInTranscribe", resourceCulture);
        
        public static string WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError => ResourceManager.GetString("WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError", resourceCulture);
        
        public static string AdvertImageTooltipText => ResourceManager.GetString("AdvertImageTooltipText", resourceCulture);
        
        public static string ConnectingToWebDrive => ResourceManager.GetString("ConnectingToWebDrive", resourceCulture);
        
        public static string ErrorCouldNotConnectToSELiveServer => ResourceManager.GetString("ErrorCouldNotConnectToSELiveServer", resourceCulture);
        
        public static string StoppingBackgroundSync => ResourceManager.GetString("StoppingBackgroundSync", resourceCulture);
    }
}
