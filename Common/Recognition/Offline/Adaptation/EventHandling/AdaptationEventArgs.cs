/*
 * Carries the data of the events of an adaptation run. A common base holds the item ID, the
 * operation state, a text and a Cancel flag. Cancel is the only property with a public setter, so
 * it is the one value a handler can hand back to the code that raised the event. Subclasses add
 * the item count, name and operation for per-item reports, a percentage for vocabulary extension,
 * and a message box flag for profile restore and cleanup. A separate args type, which does not
 * derive from the base, hands over the result of collecting unknown words.
 */
using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.EventHandling
{
    /// <summary>
    /// A progress report of an adaptation run. A handler sets Cancel to ask the run to stop.
    /// </summary>
    public class AdaptationProgressEventArgsBase : EventArgs
    {
        public AdaptationProgressEventArgsBase(int id, AdaptationOperationState operationState, string description)
        {
            ID = id;
            OperationState = operationState;
            Description = description;
        }

        public int ID { get; private set; }

        public AdaptationOperationState OperationState { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Starts as false. If the raiser passes one args object to every subscribed handler, a
        /// later handler sees, and can overwrite, what an earlier one set.
        /// </summary>
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Progress on item ID of ItemCount (a dictation or a profile).
    /// </summary>
    public class AdaptationProgressEventArgs : AdaptationProgressEventArgsBase
    {
        public AdaptationProgressEventArgs(int id, int itemCount, string itemName, AdaptationOperation operation, AdaptationOperationState operationState, string description)
            : base(id, operationState, description)
        {
            ItemCount = itemCount;
            ItemName = itemName;
            Operation = operation;
        }

        public int ItemCount { get; private set; }

        public string ItemName { get; private set; }

        public AdaptationOperation Operation { get; private set; }
    }

    public class VocabularyExtensionProgressEventArgs : AdaptationProgressEventArgs
    {
        public VocabularyExtensionProgressEventArgs(int id, int itemCount, string itemName, AdaptationOperation operation, AdaptationOperationState operationState, string description, int progressValue)
            : base(id, itemCount, itemName, operation, operationState, description)
        {
            ProgressValue = progressValue;
        }

        /// <summary>
        /// Percentage of the whole run done.
        /// </summary>
        public int ProgressValue { get; private set; }
    }

    public class DictCollectProgressEventArgs : AdaptationProgressEventArgsBase
    {
        /// <summary>
        /// Takes no id: every collect report carries the fixed AdaptationManager.ID_DICT_COLLECT in
        /// place of an item number.
        /// </summary>
        public DictCollectProgressEventArgs(AdaptationOperationState operationState, string description)
            : base(AdaptationManager.ID_DICT_COLLECT, operationState, description) { }
    }

    public class SaveDragonProfileProgressEventArgs : AdaptationProgressEventArgsBase
    {
        public SaveDragonProfileProgressEventArgs(int id, AdaptationOperationState operationState, string description)
            : base(id, operationState, description) { }
    }

    public class RestoreDragonProfileProgressEventArgs : AdaptationProgressEventArgsBase
    {
        public RestoreDragonProfileProgressEventArgs(int id, AdaptationOperationState operationState, string description, bool showInMessageBox)
            : base(id, operationState, description)
        {
            // Only stored and passed through; nothing in these classes reads it.
            ShowInMessageBox = showInMessageBox;
        }

        public bool ShowInMessageBox { get; private set; }
    }

    public class CleanupDragonProfileProgressEventArgs : AdaptationProgressEventArgsBase
    {
        public CleanupDragonProfileProgressEventArgs(int id, AdaptationOperationState operationState, string description, bool showInMessageBox)
            : base(id, operationState, description)
        {
            // Only stored and passed through, as in the restore args.
            ShowInMessageBox = showInMessageBox;
        }

        public bool ShowInMessageBox { get; private set; }
    }

    public class RollbackDictStateProgressEventArgs : AdaptationProgressEventArgsBase
    {
        public RollbackDictStateProgressEventArgs(int id, AdaptationOperationState operationState, string description)
            : base(id, operationState, description) { }
    }

    /// <summary>
    /// Has no ID, state or Cancel, so a handler of this event cannot ask the collection to stop
    /// through it.
    /// </summary>
    public class CollectUnknownWordsFinishedEventArgs : EventArgs
    {
        public CollectUnknownWordsFinishedEventArgs(AdaptationFinishReason finishReason, Dictionary<string, DragonProfile[]> unknownWords, Dictionary<DragonProfile, IDictationProperty[]> dictationsGrouppedByProfiles)
        {
            // Both dictionaries are kept by reference, not copied, so later changes to them are
            // visible through these properties.
            FinishReason = finishReason;
            UnknownWords = unknownWords;
            DictationsGrouppedByProfiles = dictationsGrouppedByProfiles;
        }

        public AdaptationFinishReason FinishReason { get; private set; }

        /// <summary>
        /// Each unknown word with the profiles whose dictations use it.
        /// </summary>
        public Dictionary<string, DragonProfile[]> UnknownWords { get; private set; }

        /// <summary>
        /// Keyed by DragonProfile, so lookups depend on that type's equality.
        /// VocabularyExtensionData.ExtendVocabularyExtensionDataWithDictationPaths takes a
        /// dictionary of this shape to add each profile's dictation paths.
        /// </summary>
        public Dictionary<DragonProfile, IDictationProperty[]> DictationsGrouppedByProfiles { get; private set; }
    }
}
