using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Common.DictFormat;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Utility.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.Collections;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.UI;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Delivery.Shared.Messaging;
using Zentevik.GALNENIA.SpeechExec.Delivery.Shared.Properties;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.SR.Shared.Interfaces;
using Zentevik.GALNENIA.SpeechExec.SR.Shared.Messaging;
using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Resources;
using Zentevik.GALNENIA.SpeechExec.Voice.Event;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Dictation;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.FullscreenCmd.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Infragistics.Win.UltraWinTree;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement.XmlModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow.Async;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Interfaces;
using SpExec.WebDrive.Client.Entities;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.ViewModels;
using Path = System.IO.Path;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adapters;
using Zentevik.GALNENIA.SpeechExec.Common.Environment;
using SpeechExec.Analytics.Data;
using SpExec.Controls.Wpf.Common.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Analytics;
using System.Xml.Serialization;
using Zentevik.GALNENIA.SpeechExec.Worklist.Adapters.DictationPropertiesAdapter;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        // The recognition window's property panel (W16) and the recorder's standby warning (W7)
        // come with those jobs.

        private static void SaveCustomDictationProperties(IDictationProperty dictProp, DictationPropertiesVM dictPropsVM, string[] displayedProperties) { throw new NotImplementedException(); }

        private static void UpdateDictProps(DictationPropertiesVM dictPropsVM, string[] displayedProperties, string fileName) { throw new NotImplementedException(); }

        private static void DisplaySpeechOneRecStbyWarningIfNeeded() { throw new NotImplementedException(); }
    }
}
