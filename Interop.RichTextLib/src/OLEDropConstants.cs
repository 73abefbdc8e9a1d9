/*
 * Drop mode codes, numbered implicitly: none 0, manual 1, automatic 2.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("D8898461-742F-11CF-8AEA-00AA00C00905")]
    public enum OLEDropConstants {
        rtfOLEDropNone,
        rtfOLEDropManual,
        rtfOLEDropAutomatic
    }
}
