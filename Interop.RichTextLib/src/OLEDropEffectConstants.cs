/*
 * Drop effect codes whose nonzero values, 1, 2 and the sign bit, never overlap, so they can be
 * combined bitwise.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("D8898463-742F-11CF-8AEA-00AA00C00905")]
    public enum OLEDropEffectConstants {
        rtfOLEDropEffectNone,
        rtfOLEDropEffectCopy,
        rtfOLEDropEffectMove,
        rtfOLEDropEffectScroll = int.MinValue
    }
}
