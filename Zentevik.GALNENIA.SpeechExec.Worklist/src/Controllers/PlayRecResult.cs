/*
 * Holds the outcome of a playback or recording run: file length, stop position, password state and
 * whether a data-exchange file was made.
 */
using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
	internal class PlayRecResult : PlayRecInfoBase
	{
		internal bool m_bPasswordCanceled;
		protected int m_iFileLength;
		public bool DataExchangeFileCreated { get; set; }
		public string DSSPassword { get; set; }

		internal bool PasswordCanceled
		{
			get { return m_bPasswordCanceled; }
			set { m_bPasswordCanceled = value; }
		}

		internal int FileLength
		{
			get { return m_iFileLength; }
			// Negative lengths are clamped, so -5 stores 0 and 120 stores 120.
			set { m_iFileLength = Math.Max(0, value); }
		}

		internal int FilePositionWhenStopped
		{
			// Uses the base class's shared file position field, clamped the same way as
			// FileLength.
			get { return m_iFilePosition; }
			set { m_iFilePosition = Math.Max(0, value); }
		}
	}
}
