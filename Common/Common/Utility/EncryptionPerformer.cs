using System;
using System.IO;
using AudioCodec;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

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

        /// <summary>
        /// DSS and DS2 dictations (and the DS2 target format) get the encryption their format
        /// carries, any other file the program's own.
        /// </summary>
        public void Encrypt()
        {
            string extension = Path.GetExtension(m_destFileSpec).ToLowerInvariant();
            bool formatEncryption = m_mode == enEncryptMode.DMENC_FORMAT_DS2 || extension == ".dss" || extension == ".ds2";
            perform(temp => AudioEdit.Encrypt(m_sourceFileSpec, temp, m_password, formatEncryption), true);
        }

        /// <exception cref="ExArgument">The password does not open the file.</exception>
        public void Decrypt()
        {
            perform(temp =>
            {
                try
                {
                    AudioEdit.Decrypt(m_sourceFileSpec, temp, m_password);
                }
                catch (UnauthorizedAccessException ex)
                {
                    throw new ExArgument(ex.Message);
                }
            }, false);
        }

        /// <summary>
        /// Writes through a temporary file, so source and target may be the same file. The
        /// dictation's properties go with it and tell whether it is encrypted.
        /// </summary>
        private void perform(Action<string> operation, bool encrypted)
        {
            m_onProgress?.Invoke(0);
            string temp = m_destFileSpec + ".tmp";
            operation(temp);
            if (File.Exists(m_destFileSpec))
            {
                File.SetAttributes(m_destFileSpec, FileAttributes.Normal);
                File.Delete(m_destFileSpec);
            }
            File.Move(temp, m_destFileSpec);
            string sourceXml = m_sourceFileSpec + DictationProperty.XML_EXTENSION;
            if (File.Exists(sourceXml))
            {
                if (!string.Equals(m_sourceFileSpec, m_destFileSpec, StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(sourceXml, m_destFileSpec + DictationProperty.XML_EXTENSION, true);
                }
                DictationProperty properties = new DictationProperty(m_destFileSpec, null);
                properties.Encrypted = encrypted;
                properties.SaveDictationProperties();
            }
            m_onProgress?.Invoke(100);
        }
    }
}
