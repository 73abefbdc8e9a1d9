/*
 * Drag mode codes: manual is 0 and automatic is 1.
 */
using System;
using System.Runtime.InteropServices;

namespace RichTextLib {
    [Guid("D8898460-742F-11CF-8AEA-00AA00C00905")]
    public enum OLEDragConstants {
        rtfOLEDragManual,
        rtfOLEDragAutomatic
    }
}
