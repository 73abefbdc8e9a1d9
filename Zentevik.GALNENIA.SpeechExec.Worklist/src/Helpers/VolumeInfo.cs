using System.IO;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// The volume a folder lies on: whether it can be written at all (read-only media).
    /// </summary>
    internal class VolumeInfo
    {
        internal VolumeInfo(string path)
        {
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
            ReadOnly = drive.DriveType == DriveType.CDRom;
        }

        internal bool ReadOnly { get; private set; }
    }
}
