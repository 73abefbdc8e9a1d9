using System;

namespace Zentevik.GALNENIA.SpeechExec.Common.Utility
{
    /// <summary>
    /// Encrypts or decrypts one dictation file with a password into a target file, in the given
    /// format, telling its progress in percent.
    /// </summary>
    public class EncryptionPerformer
    {
        private readonly string m_sourceFileSpec;
        private readonly string m_destFileSpec;
        private readonly string m_password;
        private readonly enEncryptMode m_mode;
        private readonly Action<int> m_onProgress;

        public EncryptionPerformer(string sourceFileSpec, string destFileSpec, string password, enEncryptMode mode, Action<int> onProgress)
        {
            m_sourceFileSpec = sourceFileSpec;
            m_destFileSpec = destFileSpec;
            m_password = password;
            m_mode = mode;
            m_onProgress = onProgress;
        }

        public void Encrypt()
        {
            throw new NotImplementedException("W11: dictation encryption is not joined yet.");
        }

        public void Decrypt()
        {
            throw new NotImplementedException("W11: dictation decryption is not joined yet.");
        }
    }
}
