using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline;
namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation
{
    /// <summary>
    /// Class containing methods to handle Adaptation folder monitoring.
    /// </summary>
    public class AdaptationFolderMonitorHelper
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AdaptationFolderMonitorHelper()
        {
            // The constructor holds no state. The methods are virtual, so a derived helper can
            // replace start and stop, for example in tests.
            Trace.LogEnter("AdaptationFolderMonitorHelper", "AdaptationFolderMonitorHelper");
        }
        #endregion
      
        #region Public Methods
        #region StopAdaptationFolderMonitor        
        /// <summary>
        /// Stop Adapatation folder monitor for a selected baseline model.
        /// </summary>
        /// <param name="adaptFolderMonitor">AdaptationFolderMonitor object.</param>
        public virtual void StopAdaptationFolderMonitor(AdaptationFolderMonitor adaptFolderMonitor)
        {
            Trace.LogEnter("AdaptationFolderMonitorHelper", "StopAdaptationFolderMonitor");
            // A null monitor is ignored, so callers can stop a model that has no monitor without
            // checking first.
            if (adaptFolderMonitor != null)
            {
                adaptFolderMonitor.Stop();
            }
        }
        #endregion

        #region StartAdaptationFolderMonitor 
        /// <summary>
        ///Start Adapatation folder monitor for a selected baseline model. 
        /// </summary>
        /// <param name="adaptFolderMonitor">AdaptationFolderMonitor object.</param>
        public virtual void StartAdaptationFolderMonitor(AdaptationFolderMonitor adaptFolderMonitor)
        {
            Trace.LogEnter("AdaptationFolderMonitorHelper", "StartAdaptationFolderMonitor");
            // A null monitor is ignored. Nothing here stops a monitor from being started twice;
            // that behavior depends on AdaptationFolderMonitor.Start.
            if (adaptFolderMonitor != null)
            {
                adaptFolderMonitor.Start();
            }
        }
        #endregion
        #endregion
    }
}
