using System;
using System.Globalization;
using SpExec.Core.UI;
using SpeechRecognitionEngine;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Dragon
{
    /// <summary>
    /// The program's hold on the desktop recognition engine: where its profiles are, its
    /// dictation sources, and its dialogs and playback.
    /// </summary>
    public class DragonWrapper
    {
        /// <summary>Names the engine's own (local) profile store in place of a folder path.</summary>
        public const string DragonLocalUserDirectoryIdentifier = "<local>";

        public const string SPEAKER_TYPE_WAV = "WAV";

        public enum SourceType
        {
            Unknown,
            Microphone,
            DigitalRecorder,
            WAV,
        }

        private static string _defaultProfilesRoot;

        /// <summary>The main window the engine's dialogs belong to.</summary>
        public static int MainWindowHandle { get; set; }

        /// <summary>The profile opened in the engine for online recognition (W16: opening is not joined yet).</summary>
        public DragonProfile ActualDragonProfile { get; private set; }

        /// <summary>The audio settings online recognition records and plays with.</summary>
        public EngineAudio SmAudio { get; set; }

        public event Action<RecognitionState> DialogClosed;

        public event Action PlaybackStopped;

        /// <summary>The profiles are roaming while they are kept in a folder of the user's choice.</summary>
        public bool IsRoamingUsed
        {
            get { return _defaultProfilesRoot != null; }
        }

        public static SourceType GetSourceType(string dictationSourceId)
        {
            SourceType sourceType;
            return Enum.TryParse(dictationSourceId, true, out sourceType) ? sourceType : SourceType.Unknown;
        }

        /// <summary>Points the engine at the chosen profile folder, or back at its own store.</summary>
        public static void SetCustomDragonProfilePathOptions(DragonCustomProfileFolderOptions options)
        {
            if (_defaultProfilesRoot == null)
            {
                _defaultProfilesRoot = RecognitionEngine.Instance.ProfilesRoot;
            }
            if (options.UseCustomDragonProfileFolderPath && !string.IsNullOrEmpty(options.CustomDragonProfileFolderPath))
            {
                RecognitionEngine.Instance.ProfilesRoot = options.CustomDragonProfileFolderPath;
            }
            else
            {
                RecognitionEngine.Instance.ProfilesRoot = _defaultProfilesRoot;
                _defaultProfilesRoot = null;
            }
        }

        /// <summary>The engine stand-in runs in this process: there is no engine process to end.</summary>
        public static void KillDragon(int timeout, bool showMessage)
        {
        }

        /// <summary>Opens the engine's dialog for a new profile; DialogClosed tells how it ended.</summary>
        public void CreateDragonProfile(IWindow owner)
        {
            throw new NotImplementedException("W16: the engine's profile dialogs are not joined yet.");
        }

        public void PreparePlayback()
        {
            throw new NotImplementedException("W16: playback through the recognition engine is not joined yet.");
        }

        public void UnpreparePlayback()
        {
            throw new NotImplementedException("W16: playback through the recognition engine is not joined yet.");
        }

        public void InnerInitializeCustom(bool showProgress)
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public void DeinitializeCustom()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }

        public CultureInfo GetCurrentSpeakerCulture()
        {
            throw new NotImplementedException("W16: online recognition is not joined yet.");
        }
    }
}
