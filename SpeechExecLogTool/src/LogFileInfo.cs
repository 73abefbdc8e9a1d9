/*
 * Pairs a source file path with an optional folder name, which ZipFiles uses as the entry's
 * directory inside the archive.
 */
namespace SpeechExecLogTool.DataHandling {
    using ICSharpCode.SharpZipLib.Zip;
    using SpeechExecLogTool.Forms.ProgressForms;

    internal class LogFileInfo {

        internal string FilePath { get; set; }

        internal string FolderName { get; set; }

        public LogFileInfo(string filePath, string folderName) {
            this.FilePath = filePath;
            this.FolderName = folderName;
        }
    }
}
