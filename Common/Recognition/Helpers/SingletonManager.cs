/*
 * Gives process-wide instances of the environment, the engine wrapper and the profile manager.
 * Each getter builds its object on first access and returns that same object afterwards.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Dragon;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// The process-wide recognition objects, each created on first use.
    /// </summary>
    public static class SingletonManager
    {
        private static DragonEnvironment _dragonEnvironment;
        private static DragonWrapper _dragonWrapper;
        private static DragonProfileManager _dragonProfileManager;

        public static DragonEnvironment DragonEnvironment
        {
            get { return _dragonEnvironment ?? (_dragonEnvironment = new DragonEnvironment()); }
        }

        /// <summary>
        /// Every caller shares this one wrapper, so the profile it has opened is seen by all
        /// callers.
        /// </summary>
        public static DragonWrapper DragonWrapper
        {
            get { return _dragonWrapper ?? (_dragonWrapper = new DragonWrapper()); }
        }

        public static DragonProfileManager DragonProfileManager
        {
            get { return _dragonProfileManager ?? (_dragonProfileManager = new DragonProfileManager()); }
        }
    }
}
