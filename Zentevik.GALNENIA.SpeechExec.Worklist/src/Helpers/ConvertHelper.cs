using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using AudioCodec;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.WebDrive.Client;
using Zentevik.GALNENIA.SpeechExec.Common.EventHandling;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Helpers;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>The result of a conversion into a temporary file.</summary>
    internal class ConvertToTempResult
    {
        internal bool UserCancelled { get; set; }

        /// <summary>The converted file, "" when none was made.</summary>
        internal string FileSpec { get; set; } = "";
    }

    /// <summary>
    /// Converts dictations to other audio formats through the codec; the properties file goes
    /// with the converted audio.
    /// </summary>
    internal static class ConvertHelper
    {
        /// <summary>
        /// In DSS mode a DS2 dictation is converted to DSS; any other file, or any file outside
        /// DSS mode, is returned as it is.
        /// </summary>
        internal static string convertDS2ToDSSIfNeeded(string sDictFileSpec, bool bDeleteSource, bool bShowProgress)
        {
            Trace.LogEnter("ConvertHelper", "convertDS2ToDSSIfNeeded", "{0}", sDictFileSpec);
            if (!UserSettController.QuickAccess.Dict_ModeDSS || !string.Equals(Path.GetExtension(sDictFileSpec), ".ds2", StringComparison.OrdinalIgnoreCase))
            {
                return sDictFileSpec;
            }
            string sTarget = null;
            ConvertDictationAsynchronously(sDictFileSpec, Path.GetDirectoryName(sDictFileSpec), SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, ref sTarget, bDeleteSource, null);
            return sTarget;
        }

        /// <summary>As above, the DS2 source deleted and no progress shown.</summary>
        internal static string convertDS2ToDSSIfNeeded(string sDictFileSpec)
        {
            return convertDS2ToDSSIfNeeded(sDictFileSpec, true, false);
        }

        /// <summary>Each of the dictations as above; the specs in the same order.</summary>
        internal static string[] convertDS2ToDSSIfNeeded(string[] arrDictFileSpecs, bool bDeleteSource, bool bShowProgress)
        {
            return Array.ConvertAll(arrDictFileSpecs, s => convertDS2ToDSSIfNeeded(s, bDeleteSource, bShowProgress));
        }

        /// <summary>Converts the file into the user's temporary folder.</summary>
        internal static ConvertToTempResult convertToTemp(string sSourceFileSpec, WAVEFORMATEX targetFormat)
        {
            Trace.LogEnter("ConvertHelper", "convertToTemp", "{0}", sSourceFileSpec);
            ConvertToTempResult result = new ConvertToTempResult();
            string sTarget = null;
            try
            {
                ConvertDictationAsynchronously(sSourceFileSpec, UserSettController.QuickAccess.USER_TEMP_PATH, targetFormat, ref sTarget, false, null);
                result.FileSpec = sTarget;
            }
            catch (Exception ex)
            {
                Trace.LogError("convertToTemp: " + sSourceFileSpec, ex);
            }
            return result;
        }

        /// <summary>
        /// Converts the dictations next to themselves into the target format; the result maps
        /// each converted source to its new file (queued for upload when synchronised with the
        /// cloud). A failing dictation is reported and skipped.
        /// </summary>
        internal static NameValueCollection convertDictations(string[] arrFileSpecs, bool bShowProgress, bool bDeleteSource, WAVEFORMATEX targetFormat,
            bool ignoreDssProModeCheck, enWebDriveSynchronizationMode webDriveSyncMode)
        {
            Trace.LogEnter("ConvertHelper", "convertDictations", "{0}, {1}, {2}", arrFileSpecs.Length, bDeleteSource, webDriveSyncMode);
            NameValueCollection converted = new NameValueCollection();
            foreach (string sFileSpec in arrFileSpecs)
            {
                string sTarget = null;
                try
                {
                    ConvertDictationAsynchronously(sFileSpec, Path.GetDirectoryName(sFileSpec), targetFormat, ref sTarget, bDeleteSource, null);
                    converted.Add(sFileSpec, sTarget);
                    if (webDriveSyncMode != enWebDriveSynchronizationMode.Off && ObjectFactory.GetInstance<WebDriveUtility>().IsWebDrivePath(sTarget))
                    {
                        WebDriveQueueUploader.I.AddDictationToQueue(sTarget);
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogError("convertDictations: " + sFileSpec, ex);
                    FormManager.MsgBoxError(WLStrings.MESSAGE_ERROR_WHEN_CONVERTING_DICT + Environment.NewLine + sFileSpec);
                }
            }
            return converted;
        }

        /// <summary>
        /// Converts the dictation into the target folder (its own folder when null) under its name
        /// with the extension of the format: PCM (also an empty format) gives ".wav", the
        /// dictation format ".ds2" in quality play and ".dss" else. The properties file is copied
        /// (moved with bDeleteSource) along. A cancel in the progress leaves no target.
        /// </summary>
        internal static void ConvertDictationAsynchronously(string sSourceFileSpec, string sTargetFolder, WAVEFORMATEX targetFormat, ref string sTargetFileSpec,
            bool bDeleteSource, ConversionProgressCallback progressCallback)
        {
            Trace.LogEnter("ConvertHelper", "ConvertDictationAsynchronously", "{0}, {1}, {2}", sSourceFileSpec, sTargetFolder, bDeleteSource);
            if (targetFormat == WAVEFORMATEX.Empty)
            {
                targetFormat = SupportedAudioFormats.PCM16Bit16kHzMono.WaveFormatEx;
            }
            string sExtension = targetFormat.wFormatTag != SupportedAudioFormats.DICTATION_FORMAT_TAG ? ".wav"
                : SupportedAudioFormats.isQualityPlay(targetFormat) ? ".ds2" : ".dss";
            string sTarget = Path.Combine(sTargetFolder ?? Path.GetDirectoryName(sSourceFileSpec), Path.GetFileNameWithoutExtension(sSourceFileSpec) + sExtension);
            string sTemp = sTarget + ".tmp";
            bool bDone = AudioEdit.Convert(sSourceFileSpec, sTemp, new AudioFormat
            {
                FormatTag = targetFormat.wFormatTag, Channels = targetFormat.nChannels, SamplesPerSec = targetFormat.nSamplesPerSec,
                AvgBytesPerSec = targetFormat.nAvgBytesPerSec, BlockAlign = targetFormat.nBlockAlign, BitsPerSample = targetFormat.wBitsPerSample
            }, progress =>
            {
                bool bCancel = false;
                progressCallback?.OnConversionProgress(progress, ref bCancel);
                return !bCancel;
            });
            if (!bDone)
            {
                File.Delete(sTemp);
                return;
            }
            string sSourceXml = sSourceFileSpec + DictationProperty.XML_EXTENSION;
            if (bDeleteSource || string.Equals(sTarget, sSourceFileSpec, StringComparison.OrdinalIgnoreCase))
            {
                DictContWrapper.DictFileMan.HandleReadOnlyFlag(sSourceFileSpec, false);
                File.Delete(sSourceFileSpec);
                DictContWrapper.DictPropController.DeleteFileFromCache(sSourceFileSpec);
            }
            if (File.Exists(sTarget))
            {
                File.Delete(sTarget);
            }
            File.Move(sTemp, sTarget);
            if (File.Exists(sSourceXml) && !string.Equals(sTarget, sSourceFileSpec, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(sSourceXml, sTarget + DictationProperty.XML_EXTENSION, true);
                if (bDeleteSource)
                {
                    File.Delete(sSourceXml);
                }
            }
            if (File.Exists(sTarget + DictationProperty.XML_EXTENSION))
            {
                DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(sTarget + DictationProperty.XML_EXTENSION, sTarget, false);
            }
            sTargetFileSpec = sTarget;
            progressCallback?.OnConversionFinished();
        }

        /// <summary>Converts in a thread of its own; a failure goes to the error callback.</summary>
        internal static void ConvertDictationAsynchronouslyInThread(string sSourceFileSpec, string sTargetFolder, WAVEFORMATEX targetFormat,
            ConversionProgressCallback progressCallback, TemplatedVoidDelegate<Exception> errorCallback)
        {
            Trace.LogEnter("ConvertHelper", "ConvertDictationAsynchronouslyInThread", "{0}", sSourceFileSpec);
            Thread thread = new Thread(() =>
            {
                try
                {
                    string sTarget = null;
                    ConvertDictationAsynchronously(sSourceFileSpec, sTargetFolder, targetFormat, ref sTarget, false, progressCallback);
                }
                catch (Exception ex)
                {
                    Trace.LogError("ConvertDictationAsynchronouslyInThread: " + sSourceFileSpec, ex);
                    errorCallback?.Invoke(ex);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
