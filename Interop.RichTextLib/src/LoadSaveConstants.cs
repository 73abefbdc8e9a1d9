/*
 * Selects the file format for loading and saving: rtfRTF is 0 and rtfText is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("9FAEAB20-894B-11CE-9576-0020AF039CA3")]
    public enum LoadSaveConstants {
        rtfRTF,
        rtfText
    }
}
