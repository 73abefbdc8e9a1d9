/*
 * Defines a fixed set of shared panel entries, each pairing a key with a small image and a
 * localized caption. RecognitionPanelItems holds them as static readonly instances, created once
 * when that class is first initialized. Each constructor call resolves its caption from the
 * Strings resources by prefixing the key. Captions therefore reflect the UI culture current at
 * that moment and are not refreshed afterwards. Callers pick entries by these instances and read
 * Key, Text and Image from them.
 */
using System;
using System.Drawing;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources;
using Strings = Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Resources.Strings;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.OfflineRecognition.Controls
{
    /// <summary>
    /// Holds only static fields, so every entry is a shared instance. RecognitionPanelItem does not
    /// override Equals, so comparing by reference identifies an entry.
    /// </summary>
    public sealed class RecognitionPanelItems
    {

        public static readonly RecognitionPanelItem ITEM_TAB_ACTIVE =
                 new RecognitionPanelItem("ITEM_TAB_ACTIVE", Images.SRInternalCategoryActiveSmall);

        public static readonly RecognitionPanelItem ITEM_TAB_FINISHED =
                 new RecognitionPanelItem("ITEM_TAB_FINISHED", Images.SRInternalCategoryFinishedSmall);

        public static readonly RecognitionPanelItem ITEM_TAB_REJECTED =
                 new RecognitionPanelItem("ITEM_TAB_REJECTED", Images.SRInternalCategoryRejectedSmall);

        /// <summary>
        /// The adaptation tab reuses the rejected-category image, and its caption comes from
        /// RECOGNITION_PANEL_ITEM_TAB_ADAPTATION.
        /// </summary>
        public static readonly RecognitionPanelItem ITEM_TAB_ADAPTATION =
             new RecognitionPanelItem("ITEM_TAB_ADAPTATION", Images.SRInternalCategoryRejectedSmall);

        #region Offline Doctor Task Folder Strings


        public static readonly RecognitionPanelItem ITEM_STATE_ACTIVE =
                 new RecognitionPanelItem("ITEM_STATE_ACTIVE", Images.SRInternalCategoryActiveSmall);

        public static readonly RecognitionPanelItem ITEM_STATE_FINISHED =
                 new RecognitionPanelItem("ITEM_STATE_FINISHED", Images.SRInternalCategoryFinishedSmall);

        public static readonly RecognitionPanelItem ITEM_STATE_REJECTED =
                 new RecognitionPanelItem("ITEM_STATE_REJECTED", Images.SRInternalCategoryRejectedSmall);

        public static readonly RecognitionPanelItem ITEM_STATE_ADAPTATION =
             new RecognitionPanelItem("ITEM_STATE_ADAPTATION", Images.SRInternalCategoryRejectedSmall);
        #endregion

        #region Offline Doctor Task Group Strings


        public static readonly RecognitionPanelItem ITEM_COMMAND_ACTIVE_REMOVE =
                 new RecognitionPanelItem("ITEM_COMMAND_ACTIVE_REMOVE", Images.SRInternalTaskDeleteSmall);

        public static readonly RecognitionPanelItem ITEM_COMMAND_FINISHED_CLEAR =
                 new RecognitionPanelItem("ITEM_COMMAND_FINISHED_CLEAR", Images.SRInternalTaskDeleteSmall);

        public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REMOVE =
                 new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REMOVE", Images.SRInternalTaskDeleteSmall);
        public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REQUEUE =
                 new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REQUEUE", Images.SRInternalTaskRequeueSmall);

        public static readonly RecognitionPanelItem ITEM_COMMAND_REJECTED_REQUEUE_ALL =
                 new RecognitionPanelItem("ITEM_COMMAND_REJECTED_REQUEUE_ALL", Images.SRInternalTaskRequeueAllSmall);

        #endregion

        #region Action Group Actions

        /// <summary>
        /// All three action items share the requeue-all image and differ only in key and caption.
        /// </summary>
        public static readonly RecognitionPanelItem ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION =
         new RecognitionPanelItem("ITEM_ACTION_START_STOP_OFFLINE_RECOGNITION", Images.SRInternalTaskRequeueAllSmall);

        public static readonly RecognitionPanelItem ITEM_ACTION_START_ADAPTATION =
            new RecognitionPanelItem("ITEM_ACTION_START_ADAPTATION", Images.SRInternalTaskRequeueAllSmall);

        public static readonly RecognitionPanelItem ITEM_ACTION_SR_SETTINGS =
            new RecognitionPanelItem("ITEM_ACTION_SR_SETTINGS", Images.SRInternalTaskRequeueAllSmall);

        #endregion

        /// <summary>
        /// This is the only item that uses the refresh image.
        /// </summary>
        public static readonly RecognitionPanelItem ITEM_COMMAND_ADAPTATION_REFRESH =
                 new RecognitionPanelItem("ITEM_COMMAND_ADAPTATION_REFRESH", Resources.Images.SRInternalTaskRefreshSmall);
    }

    /// <summary>
    /// represents all possible Recognition Panel Items
    /// </summary>
    public sealed class RecognitionPanelItem
    {
        /// <summary>
        /// Prepended to each key to form the resource name, so ITEM_TAB_ACTIVE looks up
        /// RECOGNITION_PANEL_ITEM_TAB_ACTIVE.
        /// </summary>
        private const string RESOURCE_PREFIX = "RECOGNITION_PANEL_";

        private string m_key;
        private string m_text;
        private Image m_image;

        public RecognitionPanelItem(string key, Image image)
        {
            Trace.LogEnter("RecognitionPanelItem", "RecognitionPanelItem", "{0}", key);

            m_key = key;
            // The caption is looked up once with the current UI culture. ResourceManager.GetString
            // returns null when no resource has that name, so Text can be null.
            m_text = Strings.ResourceManager.GetString(RESOURCE_PREFIX + m_key);
            m_image = image;
        }

        #region Properties

        internal string Text
        {
            get
            {
                return m_text;
            }
        }

        /// <summary>
        /// The raw key does not depend on culture, so it stays stable for comparisons and lookups
        /// while Text varies by language.
        /// </summary>
        public string Key
        {
            get { return m_key; }
        }

        internal Image Image
        {
            get
            {
                return m_image;
            }
        }

        #endregion
    }
}
