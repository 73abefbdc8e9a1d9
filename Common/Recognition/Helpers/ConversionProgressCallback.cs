using System;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Helpers
{
    /// <summary>
    /// Hands the progress and the end of an audio conversion on to whoever waits for it.
    /// </summary>
    public class ConversionProgressCallback
    {
        public delegate void ConversionProgressDelegate(int progress, ref bool isCancel);

        public event ConversionProgressDelegate ConversionProgress;

        public event EventHandler ConversionFinished;

        /// <summary>Reports the progress (0-100); a handler sets isCancel to stop the conversion.</summary>
        public void OnConversionProgress(int progress, ref bool isCancel)
        {
            ConversionProgress?.Invoke(progress, ref isCancel);
        }

        public void OnConversionFinished()
        {
            ConversionFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
