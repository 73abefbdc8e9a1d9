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

        /// <summary>The profile opened in the engine for online recognition.</summary>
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
            string name = EngineDialog.Ask(owner, "New user profile", false);
            if (name != null)
            {
                RecognitionEngine.Instance.CreateProfile(name, SourceType.Microphone.ToString());
            }
            DialogClosed?.Invoke(RecognitionState.Unavailable);
        }

        /// <summary>Readies the opened profile to play a .dra session.</summary>
        public void PreparePlayback()
        {
            if (ActualDragonProfile == null)
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR);
            }
            IsPlaybackPrepared = true;
        }

        public void UnpreparePlayback()
        {
            Models.OnlineRecognizerModel.I.Stop();
            IsPlaybackPrepared = false;
        }

        public bool IsPlaybackPrepared { get; private set; }

        /// <summary>Opens the profile in the engine; throws when the engine or the profile is not there.</summary>
        internal void Open(DragonProfile profile)
        {
            if (!RecognitionEngine.Instance.Ping())
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CALL_RESET);
            }
            if (profile == null || !RecognitionEngine.Instance.ProfileExists(profile.Name))
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR);
            }
            ActualDragonProfile = profile;
            DragonInitializeMarker.IsInitialized = true;
        }

        /// <summary>Opens the engine for the profile opened last (or its current user) without the online window.</summary>
        public void InnerInitializeCustom(bool showProgress)
        {
            Open(ActualDragonProfile ?? new DragonProfile(RecognitionEngine.Instance.CurrentUser));
        }

        public void DeinitializeCustom()
        {
            Models.OnlineRecognizerModel.I.Stop();
            IsPlaybackPrepared = false;
            ActualDragonProfile = null;
            DragonInitializeMarker.IsInitialized = false;
        }

        /// <summary>The language of the opened profile; the UI language when the profile names none.</summary>
        public CultureInfo GetCurrentSpeakerCulture()
        {
            if (ActualDragonProfile == null)
            {
                throw new DragonCallException(Resources.RecognitionErrorStrings.DRAGON_CAN_NOT_OPEN_USER_ERROR);
            }
            string language = RecognitionEngine.Instance.GetLanguage(ActualDragonProfile.Name);
            return language.Length > 0 ? new CultureInfo(language) : CultureInfo.CurrentUICulture;
        }

        internal void OnPlaybackStopped()
        {
            PlaybackStopped?.Invoke();
        }
    }
}
